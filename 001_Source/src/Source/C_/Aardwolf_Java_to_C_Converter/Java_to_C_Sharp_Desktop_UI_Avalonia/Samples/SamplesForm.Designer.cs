namespace Dorbevo
{
	[global::System.CodeDom.Compiler.GeneratedCode("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "11.3.8.0")]
	internal partial class winItemName : global::Avalonia.Controls.Window, IDialogWindow
	{
		internal Avalonia.Controls.Label lblItem;
		internal Avalonia.Controls.TextBox txtItem;
		internal Avalonia.Controls.Button cmdOK;
		internal Avalonia.Controls.Button cmdCancel;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public void InitializeComponent(bool loadXaml = true)
		{
			if (loadXaml)
			{
				global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
			}

			var nameScope = Avalonia.Controls.NameScopeExtensions.FindNameScope(this);
			lblItem = nameScope?.Find<Avalonia.Controls.Label>("lblItem");
			txtItem = nameScope?.Find<Avalonia.Controls.TextBox>("txtItem");
			cmdOK = nameScope?.Find<Avalonia.Controls.Button>("cmdOK");
			cmdCancel = nameScope?.Find<Avalonia.Controls.Button>("cmdCancel");
		}
	}
}
