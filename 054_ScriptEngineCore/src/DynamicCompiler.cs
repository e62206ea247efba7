/*
 * Turns a user script into a callable method. BuildClass splices a parameter list and the script
 * body into a source template. GetCompileMethod compiles that source in memory, creates an
 * instance of a named type and looks up a named public method on it. BuildClass must run first on
 * the same instance, because it records where the script begins. Run then invokes the method with
 * positional arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Reflection;

namespace ScriptEngineCore
{
    /// <summary>
    /// Pairs a reflected method with the object it is invoked on, since Run needs both.
    /// </summary>
    public class CalcMethod
    {
        public MethodInfo MInfo;
        public object Instance;
    }

    public class DynamicCompiler
    {
        const string ArgumentsTemplate = "<<arguments>>";
        const string ExpressionTemplate = "<<expression>>";
        /// <summary>
        /// Number of template lines before the script placeholder; BuildClass sets it and
        /// GetCompileMethod subtracts it from compiler line numbers.
        /// </summary>
        int ExpressionLine;

        protected virtual CompilerParameters CreateCompilerParameters()
        {
            return new CompilerParameters()
            {
                CompilerOptions = "/target:library /optimize",
                GenerateExecutable = false,
                GenerateInMemory = true,
                IncludeDebugInformation = false,
            };
        }

        public string BuildClass(string template, string expression,IEnumerable<ObjectInfo> args)
        {
            // проверки
            if (string.IsNullOrEmpty(template))
                throw new ArgumentNullException("template is null or empty");
            if (string.IsNullOrEmpty(expression))
                throw new ArgumentNullException("expression is null or empty");
            if (args == null)
                throw new ArgumentNullException("args is null");

            // Формирование параметров метода
            string argumentList = string.Join(", ", args.Select(v => string.Format("{0} {1}", new CSharpCodeProvider().GetTypeOutput(new System.CodeDom.CodeTypeReference(v.Type)), v.Name)));

            // место вставки скрипта в компилируемый класс
            int expressionIndex = template.IndexOf(ExpressionTemplate);
            if (expressionIndex < 0)
                throw new Exception("Expression template not found");
            ExpressionLine = template.Substring(0, expressionIndex).Sum(ch => ch == '\n' ? 1 : 0);
            
            //Код нового класса
            return template
                .Replace(ArgumentsTemplate, argumentList)
                .Replace(ExpressionTemplate, expression);
        }
        public CalcMethod GetCompileMethod(string input,string instanceTypeName,string methodName, IEnumerable<string> assemblies)
        {
            using (CSharpCodeProvider cscp = new CSharpCodeProvider())
            {
                CompilerParameters prms = CreateCompilerParameters();

                if(assemblies!=null)
                foreach (string asmName in assemblies)
                {
                    prms.ReferencedAssemblies.Add(asmName);
                }

                CompilerResults rslt = cscp.CompileAssemblyFromSource(prms, input);


                // Проверка отладочных сообщений
                if (rslt.Errors.Count > 0)
                {
                    // Warnings are in Errors too, so any diagnostic aborts; all are joined one per
                    // line into one exception message.
                    var errors = new List<string>(rslt.Errors.Count);

                    foreach (CompilerError err in rslt.Errors)
                    {
                        errors.Add(string.Format("{0} ({1}, {2}): {3}",
                            err.IsWarning ? "Warning" : "Error",
                            err.Line - ExpressionLine,
                            err.Column,
                            err.ErrorText));
                    }

                    throw new Exception(string.Join("\r\n", errors));
                }


                // Проверка наличия dll после компиляции
                Assembly asm = rslt.CompiledAssembly;
                if (asm == null)
                    throw new Exception("Ошибка при компиляции объекта");

                // Создаем экземпляр динамического объекта
                object instance = asm.CreateInstance(instanceTypeName);
                // CreateInstance returns null when no type of that name exists in the compiled
                // assembly.
                if (instance == null)
                    throw new Exception(string.Format("Ошибка при создании динамического объекта с типом '{0}'", instanceTypeName));

                // Получаем метод с именем methodName
                MethodInfo mi = instance.GetType().GetMethod(methodName);
                if (mi == null)
                    throw new Exception(string.Format("Ошибка при поиске метода '{0}'", methodName));

                return new CalcMethod()
                {
                    MInfo = mi,
                    Instance= instance
                };
            }
        }

        /// <summary>
        /// Invokes the method on the stored instance; any return value is dropped.
        /// </summary>
        public static void Run(CalcMethod method, object[] args)
        {
            MethodInfo mi = method.MInfo;
            if (mi == null) throw new Exception("Method not defined");
            mi.Invoke(method.Instance, args);
        }

    }
}
