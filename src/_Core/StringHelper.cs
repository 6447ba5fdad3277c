using System.Text;

namespace _Core
{
	public static class StringHelper
	{
		/// <summary>
		/// Word-wraps text to at most maxLineLength characters a line by breaking at spaces. Line
		/// breaks already in the text are kept; a word longer than a line stands on its own line.
		/// </summary>
		public static string Wrap(string text, int maxLineLength)
		{
			StringBuilder result = new StringBuilder();
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; ++i)
			{
				if (i > 0)
				{
					result.Append('\n');
				}
				int lineLength = 0;
				foreach (string word in lines[i].Split(' '))
				{
					if (lineLength > 0 && lineLength + 1 + word.Length > maxLineLength)
					{
						result.Append('\n');
						lineLength = 0;
					}
					else if (lineLength > 0)
					{
						result.Append(' ');
						lineLength++;
					}
					result.Append(word);
					lineLength += word.Length;
				}
			}
			return result.ToString();
		}
	}
}
