/*
 * Classifies command line arguments by extension, ignoring any argument that has none.
 */
using System;
using System.ComponentModel;

namespace Torlanor.FTEditor
{
	/// <summary>
	/// Sorts each command line argument into a text file path or a meta file path; a second path of
	/// either kind sets ErrorDescription instead.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.CommandLineParser")]
	public class TCommandLineParser
	{
		private string FTextFilePath;
		private string FMetaFilePath;
		private string FErrorDescription;
		private void SetTextFilePath(string value)
		{
			// The first path is kept and later ones only set the error. When several errors occur,
			// the last message written is the one left.
			if (System.String.CompareOrdinal(TextFilePath ?? "", "") != 0)
			FErrorDescription = "Can only specify one text file";
			else
			FTextFilePath = value;
		}
		
		private void SetMetaFilePath(string value)
		{
			if (System.String.CompareOrdinal(MetaFilePath ?? "", "") != 0)
			FErrorDescription = "Can only specify one meta file";
			else
			FMetaFilePath = value;
		}
		
		public void Parse()
		{
			// Each argument after the executable path is one path.
			for (int i = 1; i <= System.Environment.GetCommandLineArgs().Length - 1; i++)
			{
				// Index 0 of GetCommandLineArgs is the executable path, which is why the loop
				// starts at 1.
				string commandLineArgument = System.Environment.GetCommandLineArgs()[i];
				// Surrounding quotes are stripped only when both the first and last characters are
				// quotes: "a.txt" with its quotes, 7 characters long, becomes a.txt via
				// Substring(1, 5). An argument with only a leading quote is left as it is.
				if ((commandLineArgument?.Length ?? 0) > 0)
				if ((commandLineArgument?.Length ?? 0) > 1 && commandLineArgument[1 - 1] == '\"')
				{
					var quotedArgument = commandLineArgument;
					var index = commandLineArgument?.Length ?? 0;
					if (quotedArgument[index - 1] == '\"')
					commandLineArgument = commandLineArgument.Substring(2 - 1, (commandLineArgument?.Length ?? 0) - 2);
				}
				// An argument for which GetExtension throws ArgumentException is skipped, and
				// parsing continues with the next one.
				try
				{
					string extension = System.IO.Path.GetExtension(commandLineArgument);
					if ((extension?.Length ?? 0) > 0)
					{
						// The leading dot is removed, so ".ftm" becomes "ftm". A lone "." becomes
						// empty and is treated as a text file path.
						if (extension[1 - 1] == '.')
						if ((extension?.Length ?? 0) == 1)
						extension = "";
						else
						extension = extension.Substring(2 - 1);
						// Both sides are upper-cased so that x.FTM and x.ftm both count as meta
						// files.
						if (System.String.CompareOrdinal(extension.ToUpper(), "ftm".ToUpper()) == 0)
						SetMetaFilePath(commandLineArgument);
						else
						SetTextFilePath(commandLineArgument);
					}
				}
				catch(ArgumentException)
				{
				}
			}
		}
		
		
		[Browsable(false)]
		public string TextFilePath
		{
			get
			{
				return FTextFilePath;
			}
		}
		
		[Browsable(false)]
		public string MetaFilePath
		{
			get
			{
				return FMetaFilePath;
			}
		}
		
		[Browsable(false)]
		public string ErrorDescription
		{
			get
			{
				return FErrorDescription;
			}
		}
	}
}
