using System;
using Avalonia;

namespace Dorbevo
{

partial class Program
{
	// Initialization code. Don't use any Avalonia, third-party APIs or any
	// SynchronizationContext-reliant code before AppMain is called: things aren't initialized
	// yet and stuff might break.
	[STAThread]
	public static void Main(string[] args)
	{
		BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);
	}

	// Avalonia configuration; keep as simple as possible to support IDE designers.
	public static AppBuilder BuildAvaloniaApp()
	{
		return AppBuilder.Configure<App>()
						 .UsePlatformDetect()
						 .WithInterFont()
						 .LogToTrace();
	}
}

} // End of namespace
