// Replacement for the Arabic text plug-in (ArabicSupport.ArabicFixer): joins Arabic letters into their
// presentation forms (Unicode Arabic Presentation Forms-B) and puts the text in display order for a
// renderer that draws left to right. Text without Arabic letters is returned unchanged.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		const char Lam = '\u0644', Tatweel = '\u0640';

		/// <summary>The alefs that join a lam before them into one ligature, in the order of the ligatures from U+FEF5.</summary>
		const string LigatureAlefs = "\u0622\u0623\u0625\u0627";

		/// <summary>Letters that join only to the letter before them (two forms: isolated, final).</summary>
		const string RightJoining = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648\u0649";

		static readonly Dictionary<char, char> IsolatedForm = BuildForms();

		/// <summary>The presentation forms run in letter order from U+FE80, each letter taking 1 (hamza), 2 or 4 code points.</summary>
		static Dictionary<char, char> BuildForms()
		{
			var forms = new Dictionary<char, char>();
			char form = '\uFE80';
			for (char c = '\u0621'; c <= '\u064A'; c++) {
				if (c > '\u063A' && c < '\u0641')
					continue;
				forms[c] = form;
				form += (char)(c == '\u0621' ? 1 : RightJoining.IndexOf(c) >= 0 ? 2 : 4);
			}
			return forms;
		}

		public static string Fix(string text)
		{
			if (string.IsNullOrEmpty(text) || !HasArabic(text))
				return text;
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
				lines[i] = Reorder(Shape(lines[i]));
			return string.Join("\n", lines);
		}

		static bool HasArabic(string text)
		{
			foreach (char c in text)
				if (IsolatedForm.ContainsKey(c))
					return true;
			return false;
		}

		static bool IsMark(char c) { return (c >= '\u064B' && c <= '\u065F') || c == '\u0670'; }
		static bool JoinsBefore(char c) { return c == Tatweel || (IsolatedForm.ContainsKey(c) && c != '\u0621'); }
		static bool JoinsAfter(char c) { return c == Tatweel || (IsolatedForm.ContainsKey(c) && c != '\u0621' && RightJoining.IndexOf(c) < 0); }

		static char Neighbour(string s, int i, int step)
		{
			for (i += step; i >= 0 && i < s.Length; i += step)
				if (!IsMark(s[i]))
					return s[i];
			return '\0';
		}

		/// <summary>Each letter takes its isolated, final, initial or medial form by whether it joins the letters
		/// beside it (combining marks are skipped); lam followed by alef becomes one ligature.</summary>
		static string Shape(string s)
		{
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				char isolated;
				if (!IsolatedForm.TryGetValue(c, out isolated)) {
					sb.Append(c);
					continue;
				}
				bool joinPrev = JoinsBefore(c) && JoinsAfter(Neighbour(s, i, -1));
				int alef = c == Lam && i + 1 < s.Length ? LigatureAlefs.IndexOf(s[i + 1]) : -1;
				if (alef >= 0) {
					sb.Append((char)(0xFEF5 + 2 * alef + (joinPrev ? 1 : 0)));
					i++;
					continue;
				}
				bool joinNext = JoinsAfter(c) && JoinsBefore(Neighbour(s, i, 1));
				int offset = joinPrev && joinNext ? 3 : joinNext ? 2 : joinPrev ? 1 : 0;
				sb.Append((char)(isolated + offset));
			}
			return sb.ToString();
		}

		static bool IsRtl(char c)
		{
			return (c >= '\u0600' && c <= '\u06FF' && !char.IsDigit(c)) || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
		}

		static bool IsStrongLtr(char c) { return char.IsLetterOrDigit(c) && !IsRtl(c); }

		/// <summary>Splits the line into right-to-left and left-to-right runs (spaces and punctuation take the
		/// direction of the letters around them, else the line's), reverses the right-to-left runs with their
		/// marks kept after their letter and mirrored brackets, and, in a right-to-left line, the run order.</summary>
		static string Reorder(string s)
		{
			bool lineRtl = true;
			foreach (char c in s) {
				if (IsRtl(c) && !IsMark(c)) { lineRtl = true; break; }
				if (char.IsLetter(c) && !IsRtl(c)) { lineRtl = false; break; }
			}
			var rtl = new bool[s.Length];
			for (int i = 0; i < s.Length; i++) {
				if (IsRtl(s[i])) rtl[i] = true;
				else if (IsStrongLtr(s[i])) rtl[i] = false;
				else {
					int before = Strong(s, i, -1), after = Strong(s, i, 1);
					rtl[i] = before == after && before != 0 ? before > 0 : lineRtl;
				}
			}
			var runs = new List<string>();
			for (int start = 0; start < s.Length;) {
				int end = start;
				while (end < s.Length && rtl[end] == rtl[start])
					end++;
				string run = s.Substring(start, end - start);
				runs.Add(rtl[start] ? ReverseRun(run) : run);
				start = end;
			}
			if (lineRtl)
				runs.Reverse();
			return string.Concat(runs);
		}

		/// <summary>+1 for the nearest strong right-to-left letter in that direction, -1 for left-to-right, 0 for none.</summary>
		static int Strong(string s, int i, int step)
		{
			for (i += step; i >= 0 && i < s.Length; i += step) {
				if (IsRtl(s[i])) return 1;
				if (IsStrongLtr(s[i])) return -1;
			}
			return 0;
		}

		static string ReverseRun(string run)
		{
			var sb = new StringBuilder(run.Length);
			for (int end = run.Length; end > 0;) {
				int start = end - 1;
				while (start > 0 && IsMark(run[start]))
					start--;
				for (int k = start; k < end; k++)
					sb.Append(Mirror(run[k]));
				end = start;
			}
			return sb.ToString();
		}

		static char Mirror(char c)
		{
			const string pairs = "()[]{}<>";
			int i = pairs.IndexOf(c);
			return i < 0 ? c : pairs[i ^ 1];
		}
	}
}
