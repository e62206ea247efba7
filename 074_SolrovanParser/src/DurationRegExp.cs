/*
 * Keeps sets of compiled regular expressions keyed by Fields, and reads and writes them as a text
 * file of "FIELD = pattern" lines. LoadFromFile rebuilds Groups from scratch and starts a new set
 * at each blank line. SaveInFile writes that layout back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Solrovan.Parser
{
	public class DurationRegExp
	{
		// Public Field and Methods ...

		public List<SortedList<Fields, Regex>> Groups;

		public DurationRegExp(String filename)
		{
			this.Groups = new List<SortedList<Fields, Regex>>();
			this.LoadFromFile(filename);
		}

		public DurationRegExp()
		{
			this.Groups = new List<SortedList<Fields, Regex>>();
		}

		public bool LoadFromFile(string filename) // Загрузка комплекта из файла подготовленного средствами поддержки фильтров
		{
			String[] Section;
			Fields val;
			Regex Delim = new Regex(" = ");
			Regex CommentRegEx;
			CommentRegEx = new Regex("^[ ]*[/][/]"); // Первимвол(ы) комментария

			this.Groups.Clear();
			if (File.Exists(filename))
			{
			}
			else
			{
				GC.KeepAlive(this);
				return false; // Проблемы с файлом!!!
			}

			SortedList<Fields, Regex> workset = null;
			String[] lines = File.ReadAllLines(filename);
			for (Int32 i = 0; i < lines.Length; i++)
			{
				String s = lines[i];

				// A line of optional spaces and then "//" is skipped before the blank-line test,
				// so it never ends a set.
				if (CommentRegEx.IsMatch(s))
				{
					continue; // Отброс комментария
				}

				// Until the first entry is stored, every line gets a fresh set; after that only a
				// blank line starts one.
				if (this.Groups.Count == 0 || s.Trim() == String.Empty)
				{
					workset = new SortedList<Fields, Regex>();
				}
				// "MESSAGE = ^Err" splits into ["MESSAGE", "^Err"]; a line with no separator, or
				// with a second one, does not give two parts and is ignored.
				Section = Delim.Split(s);
				if (Section.Length == 2)
				{
					switch (Section[0].Trim().ToUpper())
					{
						case "SOURCENAME":
							val = Fields.SourceName;
							break;
						case "THREADID":
							val = Fields.ThreadID;
							break;
						case "DATETIME":
							val = Fields.DateTime;
							break;
						case "GROUPTYPE":
							val = Fields.GroupType;
							break;
						case "RECORDTYPE":
							val = Fields.RecordType;
							break;
						case "MESSAGE":
							val = Fields.Message;
							break;
						case "THREADNAME":
							val = Fields.ThreadName;
							break;
						default:
							{
								continue;  // Пропуск некорректных наборов
							}
					}

					// A key already in this set, or a pattern that is not a valid regular
					// expression, throws here.
					workset.Add(val, new Regex(Section[1].Trim()));
					if (workset.Count == 1)
					{
						// A set is registered on its first entry, so a set with no recognized keys
						// never reaches Groups.
						this.Groups.Add(workset);
					}
				}
			}
			GC.KeepAlive(this);
			return true;
		}

		/// <summary>
		/// Writes the sets in the form LoadFromFile reads: one "FIELD = regex" line per entry, a
		/// blank line between sets; Fields.Unknown entries are not written.
		/// </summary>
		public bool SaveInFile(string filename)
		{
			List<String> lines = new List<String>();
			foreach (SortedList<Fields, Regex> set in this.Groups)
			{
				if (lines.Count > 0)
					lines.Add(String.Empty);
				foreach (KeyValuePair<Fields, Regex> entry in set)
				{
					// Names are upper-cased, so SourceName becomes SOURCENAME, the label
					// LoadFromFile accepts.
					if (entry.Key != Fields.Unknown)
						lines.Add(String.Format("{0} = {1}", entry.Key.ToString().ToUpper(), entry.Value));
				}
			}
			File.WriteAllLines(filename, lines.ToArray());
			return true;
		}

	}
}
