/*
 * Scans the given files for comment lines carrying a warning, note or to-do tag and lists each one
 * as a message, setting the out flag to true only when none turn up. Each name goes through
 * SourceFile.ParseFile to get the path that is actually read, while the messages keep the name as
 * it was given.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace AvaloniaMVVM.ViewModels;

public partial class MessagesViewModel : ViewModelBase
{
	public ObservableCollection<Message> _messageList { get; }

	[DynamicDependency(DynamicallyAccessedMemberTypes.All, typeof(Message))]
	public MessagesViewModel(List<string> tempFilenames, out bool sourceCodeIsValid)
	{
		_messageList = new ObservableCollection<Message>();

		// find all lines in the given files that contain Note, Warning, or Task messages.
		for (int i = 0; i < tempFilenames.Count; i++)
		{
			SourceFile.ParseFile(tempFilenames[i], out string filePath);

			List<string> lines = StringHelper.ReadAllLines(filePath);

			for (int j = 0; j < lines.Count; j++)
			{
				string commentStart = CommentSettings.HashComments ? "#" : StarComment.Start;

				if (StringHelper.StartsWith(lines[j], 0, commentStart, true, true))
				{
					if (StringFunctions.IndexOf(lines[j], Options.CommentTags.Warning) > -1 || StringFunctions.IndexOf(lines[j], Options.CommentTags.Note) > -1 || StringFunctions.IndexOf(lines[j], Options.CommentTags.Todo) > -1)
					{
						// The line is trimmed, then the comment marker, the spaces after it and
						// any trailing colons are cut; with hash comments, '  # tag text:' becomes
						// 'tag text'.
						string lineText = lines[j].Trim().Substring(commentStart.Length).TrimStart().TrimEnd(':');

						if (StringFunctions.StartsWith(lineText, Options.CommentTags.Note))
						{
							lineText = "Note: " + lineText.Substring(Options.CommentTags.Note.Length);
						}
						else if (StringFunctions.StartsWith(lineText, Options.CommentTags.Warning))
						{
							lineText = "Warning: " + lineText.Substring(Options.CommentTags.Warning.Length);
						}
						else if (StringFunctions.StartsWith(lineText, Options.CommentTags.Todo))
						{
							lineText = "Task: " + lineText.Substring(Options.CommentTags.Todo.Length);
						}

						// j + 1 turns the zero-based loop index into a one-based line number.
						_messageList.Add(new Message(tempFilenames[i], j + 1, lineText));
					}
				}
			}
		}

		// True only when no tagged comment was found in any file, which includes an empty list of
		// names.
		sourceCodeIsValid = (_messageList.Count == 0);
	}
}

public partial class Message
{
	public string _file { get; }
	public int _lineNumber { get; }
	public string _lineText { get; }

	public Message(string file, int lineNumber, string lineText)
	{
		_file = file;
		_lineNumber = lineNumber;
		_lineText = lineText;
	}
}
