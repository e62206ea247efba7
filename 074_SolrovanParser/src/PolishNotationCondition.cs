using System;
using System.Collections.Generic;

namespace Solrovan.Parser
{
	/// <summary>
	/// Compiles an AND/OR text condition into reverse Polish notation once, on assignment of
	/// Expression, and evaluates it against records by case-insensitive substring search.
	/// </summary>
	[Serializable]
	public class PolishNotationCondition
	{
		// Стек обратной польской записи
		protected List<String> workexp;

		// Процедуры Ведения стека

		private string expression;
		private ExpNode ExpResultPUSH(ExpNode HEAD, char value) // добавить в стек
		{
			ExpNode nw = new ExpNode();
			nw.Value = value;
			nw.Next = HEAD;
			return nw;
		}

		/// <summary>
		/// Returns '\0' on an empty stack instead of throwing; callers treat '\0' as nothing to
		/// emit.
		/// </summary>
		private char ExpResultDEL(ref ExpNode HEAD) // удалить из стека
		{
			ExpNode Result;
			var stack = HEAD;
			if (stack == null)
			{
				return '\0';
			}

			Result = stack;
			char TMP = Result.Value;
			HEAD = Result.Next;
			return TMP;
		}

		/// <summary>
		/// Values are compared only with "&lt;": an incoming operator is pushed when the stack top
		/// ranks lower, otherwise higher or equal tops are popped first. '(' ranks 1 and is never
		/// popped here, so it bounds the popping.
		/// </summary>
		private Int32 ExpResultPRIOR(char a)
		{
			switch (a)
			{
				case '&':
					return 2;
				case '(':
					return 1;
				case '|':
					return 3;
				default:
					return 0;
			}
		}
		//////////////////////// Конструкторы ...

		public PolishNotationCondition(string expression)
		{
			this.Expression = expression;
		}

		public PolishNotationCondition()
		{
			this.Expression = null;
		}

		/// <summary>
		/// Returns null on unbalanced or malformed brackets or an empty operand, and ExpResult
		/// reports a null list as Error. An empty expression yields the single "+" token, which
		/// matches every record. Operands are the trimmed text between operators, so "a &amp; (b |
		/// c)" gives a, b, c, |, &amp;.
		/// </summary>
		protected virtual List<String> GetWorkexp(String value, List<String> polish_expression_array)
		{
			Int32 openBracket = 0;      // Количество представленных открывающихся скобок на этапе разбора выражения
			Int32 closeBracket = 0;     // Количество представленных закрывающих скобок на этапе разбора выражения
			String Result = String.Empty;           // Явяется строкой накопителем при разборе сложных выражений представленных обратной польской записью

			if (polish_expression_array == null)
				polish_expression_array = new List<String>();

			// Checks the stored expression, not the value argument; every parse reads
			// this.expression.
			if (this.expression == String.Empty)
			{
				polish_expression_array.Add("+");
				GC.KeepAlive(this);
				return polish_expression_array;
			}

			bool BracketInConstruct = false;            // В строке есть скобки
			ExpNode Stack = null;            // Стек символов операторов
			Int32 sysKeyCount = 0;           // Количество операторов
			Int32 cKC = 0;                   // Счетчик операторов
			for (Int32 i = 0; i < this.expression.Length; i++)
			{
				// Сравнение с системным символом
				if (this.expression[i] == ')')
				{
					// c:['(','|','&']-<symbol> => workexp
					closeBracket++;
					if (Result.Trim() != String.Empty)
					{
						polish_expression_array.Add(Result.Trim());
						sysKeyCount++;
						Result = String.Empty;
					}
					// Pops operators down to the matching '('. Reaching the stack bottom without
					// one returns null, so ")" without its "(" fails here before the bracket
					// counts are compared.
					if (Stack != null && !(Stack.Value == '('))   // вывод из стека до (
					{
						do
						{
							char sym = (Stack != null) ? ExpResultDEL(ref Stack) : '\0';
							if (Stack == null)
								return null;
							polish_expression_array.Add(sym.ToString());
						} while (!(Stack.Value == '('));
					}
					if (Stack != null)
						Stack = Stack.Next; // Удаление вершины стека
				}
				else if (this.expression[i] == '(')
				{
					// c:<symbol>-'(' => push to stack
					openBracket++;
					Stack = ExpResultPUSH(Stack, '(');
					// Text already gathered before '(' is flushed as its own operand when the next
					// plain character arrives.
					BracketInConstruct = (Result.Trim() != String.Empty);
				}
				else if (this.expression[i] == '|' || this.expression[i] == '&') // Символы операторов выражения
				{
					// c:<stack-empty>-'['|'&' => push to stack
					// either:
					//		c:('|','&')-'['|'&' => pop stack => workexp
					//		c:'('-'['|'&' => push to stack
					// end/either
					if (Stack == null)
					{
						Char ch = this.expression[i];
						ExpNode node = new ExpNode();
						node.Value = ch;
						node.Next = Stack;
						Stack = node;
					}
					else
					{
						// either 

						// ('|','&')-'['|'&'

						if ((ExpResultPRIOR(Stack.Value) < ExpResultPRIOR(this.expression[i])))
						{
							Char ch = this.expression[i];
							ExpNode node = new ExpNode();
							node.Value = ch;
							node.Next = Stack;
							Stack = node;
						}
						else
						{
							while (Stack != null)
							{
								// '('-'['|'&'
								if ((ExpResultPRIOR(Stack.Value) < ExpResultPRIOR(this.expression[i])))
									break;
								char ch = ExpResultDEL(ref Stack);  // pop stack
								String cs_Operator = ch.ToString();                // <symbol>
								BracketInConstruct = (Result.Trim() != String.Empty);
								if (BracketInConstruct)             // workexp
								{
									polish_expression_array.Add(Result.Trim());
									sysKeyCount++;
									Result = String.Empty;
								}
								if (cs_Operator.Trim() != String.Empty)
								{
									polish_expression_array.Add(cs_Operator);
								}
								cKC++;
							}
							Char c2h = this.expression[i];
							ExpNode n2ode = new ExpNode();
							n2ode.Value = c2h;
							n2ode.Next = Stack;
							Stack = n2ode;
						}
						// end/either
					}
					// Text gathered before an operator is not emitted here; the next plain
					// character flushes it as an operand.
					BracketInConstruct = (Result.Trim() != String.Empty);
				}
				else // Просто накопление строки
				{
					if (BracketInConstruct)
					{
						if (Result.Trim() != String.Empty)
						{
							polish_expression_array.Add(Result.Trim());
						}
						sysKeyCount++;
						Result = String.Empty;
						BracketInConstruct = false;
					}
					Result = String.Concat(Result, this.expression[i]);
				}
			}
			BracketInConstruct = (Result.Trim() != String.Empty);
			if (BracketInConstruct)
			{
				polish_expression_array.Add(Result.Trim());
			}
			// Every remaining operator is emitted, top first, so stacked ones such as in "a & b | c"
			// are kept.
			while (Stack != null)
			{
				// Добавление текущего оператора (если он присутствует)
				char cs = Stack.Value;
				polish_expression_array.Add(cs.ToString());
				Stack = Stack.Next;
			}
			if (openBracket != closeBracket)
			{
				// Проблемы со скобками выражения для входной строки запроса!
				GC.KeepAlive(this);
				return null;
			}

			// ------------
			IEnumerator<string> eString = polish_expression_array.GetEnumerator();
			// A stray bracket or blank token in the output means the expression was malformed, so
			// the whole result is rejected.
			if (eString.MoveNext())
				do
				{
					String value_ = eString.Current;
					if (value_ == "(" || value_ == ")")
					{
						GC.KeepAlive(this);
						return null;
					}
					if (value_.Trim() == String.Empty)
					{
						GC.KeepAlive(this);
						return null;
					}
				} while (eString.MoveNext());
			// ------------
			return polish_expression_array;
		}

		protected virtual List<String> GetWorkexp(String value)
		{
			List<String> res = new List<String>();
			return GetWorkexp(value, res);
		}

		/// <summary>
		/// Reduces the token list by repeatedly replacing the leftmost "operand operand operator"
		/// triple with "+" or "-". Example: [a, b, &amp;] on record "a b" becomes ["+"], giving
		/// Yes. Tokens "+" and "-" are constant true and false, not search text.
		/// </summary>
		public virtual StringFilterResult ExpResult(string record)
		{
			// Входные данные: this.workexp - строка выражения в обратной польской записи; record - строка которую нужно проверить на соответствие выражению
			StringFilterResult result = StringFilterResult.No;   // этапы результат запроса в виде строки
			String[] input_data;         // входной массив для обработки

			List<String> pjnae = this.workexp;
			if (pjnae == null)
			{
				return  StringFilterResult.Error;
			}
			input_data = pjnae.ToArray();


			// A single plain operand is a direct substring test; a lone "+" or "-" falls through
			// to the final check.
			if (input_data.Length == 1)
			{
				if (input_data[0] != "+" && input_data[0] != "-")
				{
					//////////////////////// Далее фильтация в соответвии с выражением разобранным в обратную польскую запись...
					StringFilterResult r = (record.IndexOf(input_data[0], StringComparison.InvariantCultureIgnoreCase) == -1) ? StringFilterResult.No : StringFilterResult.Yes;
					GC.KeepAlive(this);
					return r;
				}
			}
			Int32 k; // Количество операторов в запросе
			for (k = input_data.Length; k > 1; k = input_data.Length)
			{
				// A four-token list can never reduce to one token, so it is rejected as an
				// exception that StringFilter turns into a journal entry.
				if (k == 4)
					throw new Exception("Logical expression is error!");
				// Each reduction removes exactly two tokens, so k - 2 slots hold the result.
				String[] tmp_work = new String[k - 2]; // Задание нового массива для работы 
				Int32 c;
				for (c = 0; c < k; c++)
				{
					if (input_data[c] == "&" || input_data[c] == "|")
					{
						Int32 i1, i2;
						i1 = c - 2;
						i2 = c - 1;
						String text_comp2 = input_data[i1];
						String text_comp1 = input_data[i2];
						if (input_data[c] == "&") // Логический оператор И
						{
							Boolean st_comp2 = (text_comp2 == "+" || (text_comp2 != "-" && record.IndexOf(text_comp2, StringComparison.InvariantCultureIgnoreCase) != -1));
							Boolean st_comp1 = (text_comp1 == "+" || (text_comp1 != "-" && record.IndexOf(text_comp1, StringComparison.InvariantCultureIgnoreCase) != -1));
							if ((st_comp2) && (st_comp1))
							{
								tmp_work[i1] = "+"; // Именно + из обозначения операнда в обратной польской записи! 
							}
							else
							{
								tmp_work[i1] = "-";
							}
						}
						if (input_data[c] == "|") // Логический оператор ИЛИ
						{
							Boolean st_comp2 = (text_comp2 == "+" || (text_comp2 != "-" && record.IndexOf(text_comp2, StringComparison.InvariantCultureIgnoreCase) != -1));
							Boolean st_comp1 = (text_comp1 == "+" || (text_comp1 != "-" && record.IndexOf(text_comp1, StringComparison.InvariantCultureIgnoreCase) != -1));
							if ((!st_comp2) && (!st_comp1))
							{
								tmp_work[i1] = "-";
							}
							else
							{
								tmp_work[i1] = "+";
							}
						}
						Array.Copy(input_data, c + 1, tmp_work, i2, input_data.Length - c - 1);
						input_data = tmp_work;
						break;
					}
					// Tokens before the first operator are copied across unchanged while the scan
					// looks for it.
					if (c < tmp_work.Length)
						tmp_work[c] = input_data[c];
				}
			}
			// Вычисление конечного результата
			if (input_data.Length > 0 && (input_data[0] == "+"))
			{
				result = StringFilterResult.Yes;
			}
			else
			{
				result = StringFilterResult.No;
			}
			GC.KeepAlive(this);
			return result;
		}

		[System.Xml.Serialization.XmlElement()]
		public string Expression
		{
			get
			{
				return this.expression;
			}

			set
			{
				if (this.expression != value)
				{
					this.expression = value;
				}

				String t_expr = this.expression;
				if (t_expr == null)
					this.workexp = null;
				else
				{
					this.workexp = this.GetWorkexp(t_expr);
					// A trial evaluation on an empty record, so a malformed expression surfaces at
					// assignment; StringFilter reports it to the journal.
					this.ExpResult(String.Empty);
				}
			}
		}
	}
}
