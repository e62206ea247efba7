/*
 * Turns a snippet of C# statements into a class compiled at run time, which can then be
 * instantiated. The snippet becomes the body of the first public method of a given interface or
 * base type, and the class source is compiled in memory with CodeDom. CompileImplementation
 * computes an MD5-based hash of the type's full name plus the code. That hash keys a process-wide
 * type cache and, through the _hash field, names the generated class, so CombineString must run
 * after the hash is set. CompileType passes the compiler the assemblies of the types that
 * CombineString records.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;


namespace NetHelpers.Compile
{
    public class InlineCompiler
    {
        /// <summary>
        /// Accumulates across every CombineString call on this instance and is never cleared, so
        /// later compilations also reference the assemblies of earlier types.
        /// </summary>
        HashSet<Type> _referencedTypes = new HashSet<Type>();
        /// <summary>
        /// Holds the last hash computed by CompileImplementation. CombineString uses it as the
        /// class-name suffix, so calling CombineString directly reuses whatever hash was set last.
        /// </summary>
        string _hash;

        /// <summary>
        /// Создаёт неявную реализацию интерфейса Ti, используя user_source_code в качестве тела его единственного метода
        /// 
        /// Так как генерация и компиляция происходит достаточно долго, результат (экземпляр класса) — кэшируется.
        /// Одинаковый пользовательский код приведёт к возврату того же самого объекта
        /// </summary>
        /// <typeparam name="Ti"></typeparam>
        /// <param name="user_source_code"></param>
        /// <returns></returns>
        public Ti CreateImplementation<Ti>( string user_source_code ) where Ti : class =>
            ( Ti )CreateImplementation( user_source_code, typeof(Ti) );

        /// <summary>
        /// Компиллируем новый тип на основе базового класса class_type для юзерского кода user_source_code
        /// </summary>
        /// <param name="user_source_code"></param>
        /// <param name="class_type"></param>
        /// <returns></returns>
        public Type CompileImplementation( string user_source_code, Type class_type )
        {
            // строим уникальный хэш в бинарном формате
            string hash = _hash = ByteConverter.ToCompactHexString(Md5Helper.ComputeHashOfStrings( class_type.FullName, user_source_code ));

            // The cache stores types, not instances, so CreateImplementation still creates a new
            // object on every call, even for identical code.
            Type tp = null;

            if( !Compiled.TryGetValue( hash, out tp ) )
            {
                var str = CombineString(user_source_code, class_type );

                tp = CompileType(str);

                // If another caller already added the same hash, TryAdd keeps that entry, and this
                // call still returns the type it compiled itself.
                Compiled.TryAdd(hash, tp );
            }

            return tp;
        }

        public object CreateImplementation( string user_source_code, Type class_type )
            => Activator.CreateInstance(CompileImplementation( user_source_code, class_type ));


        /// <summary>
        /// Объединяет код пользователя с обвязкой класса, который будет скомпилирован
        /// </summary>
        /// <param name="user_source_code"></param>
        /// <param name="type"></param>
        public string CombineString(string user_source_code, Type type )
        {
            // берём 1-й метод...
            var methods = type.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly );

            // DeclaredOnly excludes inherited methods, so the type must declare at least one
            // public instance method itself, or this throws.
            if( !methods.Any() ) throw new Exception( "At least one public method should by declared in "+type.FullName );

            // Parameter types are recorded so that their assemblies become compiler references in
            // CompileType.
            foreach( var x in methods[ 0 ].GetParameters() )
            {
                _referencedTypes.Add( x.ParameterType );
            }

            _referencedTypes.Add( type );

            // Example: for an interface Ns.IRunner declaring int Run(string s) and a hash H, the
            // output declares runtimeClass_H : Ns.IRunner with public int Run( string s ) wrapping
            // the user code. Doubled braces yield literal braces under string.Format. Only the
            // first method is implemented.
            return string.Format( @"        // генерируем класс для копиляции на ходу
            {0}                                         // namespaces
            using System;
            using System.Collections.Generic;
            using System.Linq;
            namespace InlineCompiler
            {{ 
                public class runtimeClass_{1} : {2}     // имя класс и имя базового интерфейса
                {{
                    public {3} {4}( {5} )               // перегруженный метод интефейса и его аргументы
                    {{
                        {6}                             // тело, которое написал пользователь
                    }}
                }}
            }}",
                "",             // {0} namespaces
                _hash,    // {1} random class name
                type.FullName,  // {2} name of implementing interface
                ( methods[ 0 ].ReturnType == typeof( void ) ) ? "void" : CSharpTypeName( methods[ 0 ].ReturnType ), // {3} return type
                methods[ 0 ].Name,    // {4} method name
                string.Join( ", ", from x in methods[ 0 ].GetParameters() select CSharpTypeName( x.ParameterType ) + " " + x.Name ), // {5} parameters
                user_source_code    // {6} body of method
            );

        }

        /// <summary>
        /// Renders a type in C# syntax, for example System.Int32 as int, so it can be pasted into
        /// the generated source.
        /// </summary>
        private static string CSharpTypeName( Type t )
        {
            using( var provider = new CSharpCodeProvider() )
                return provider.GetTypeOutput( new CodeTypeReference( t ) );
        }

        /// <summary>
        /// Находим полное имя библиотеки с учётом текущего каталога
        /// </summary>
        /// <param name="relative_reference"></param>
        public static string FullReference(string relative_reference)
        {
            // First tries a file of that name next to the executing assembly's file.
            var fn = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), relative_reference );
            if (File.Exists(fn))
                return fn;

            // Strips a case-insensitive .dll suffix so the name can be compared with simple
            // assembly names; for example, System.Core.dll becomes System.Core.
            if (string.Compare(relative_reference.Substring(relative_reference.Length - 4), ".dll",true) == 0)
                fn = relative_reference.Substring(0, relative_reference.Length - 4);
            else
                fn = relative_reference;

            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (string.Compare(asm.GetName().Name, fn, true) == 0)
                {
                    return asm.Location;
                }
            }

            // As a last resort, tries a partial-name load. A null result or any load failure lands
            // in the catch, which returns the input unchanged for the compiler to resolve.
            try
            {
                return Assembly.LoadWithPartialName(fn).Location; 
            }
            catch
            {
                return relative_reference;
            }
        }


        /// <summary>
        /// Компиллируем класс из готового кода
        /// </summary>
        /// <returns></returns>
        public Type CompileType( string whole_class_code )
        {
            var compilerParameters = new CompilerParameters
            {
                GenerateExecutable = false,
                GenerateInMemory = true
            };

            // The set keeps each assembly once when several recorded types share it.
            var assemblies = new HashSet<Assembly>();

            foreach( var t in _referencedTypes )
            {
                assemblies.Add( t.Assembly );
            }
        
            var dllpaths = new HashSet<string>();

            foreach( var a in assemblies )
            {
                // Only assemblies that are not dynamic and have a file location can be passed to
                // the compiler as references.
                if( !a.IsDynamic && !string.IsNullOrEmpty( a.Location ) )
                {
                    dllpaths.Add( a.Location );
                }

                foreach( var referencedAssemblyName in a.GetReferencedAssemblies().ToList() )
                {
                    // Each referenced assembly is loaded into the reflection-only context only to
                    // learn its file location.
                    var refAssemblyReference = Assembly.ReflectionOnlyLoad( referencedAssemblyName.FullName );

                     if( refAssemblyReference != null && !string.IsNullOrEmpty( refAssemblyReference.Location ) )
                    {
                            dllpaths.Add( refAssemblyReference.Location );
                    }
                }
            }

            // Folder of the host executable, used to decide which reference paths are kept in
            // full.
            string applicationPath = Path.GetFullPath(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName));

            var fileReferences = new HashSet<string>();
            foreach (string dllPath in dllpaths)
            {
                string s = Path.GetFullPath(dllPath);
                // Paths inside the application folder stay full. Others are cut to a bare file
                // name and resolved again through FullReference.
                if (!s.StartsWith(applicationPath, StringComparison.CurrentCultureIgnoreCase))
                {
                    s = Path.GetFileName(s);
                }

                s = FullReference(s);
                fileReferences.Add(s);
            }

            foreach( var fr in fileReferences )
            {
                compilerParameters.ReferencedAssemblies.Add( fr );
            }
            // Adds System.Core.dll so that the System.Linq using in the generated source resolves.
            // The check matches only if that exact string is in the set, whereas resolved entries
            // are usually full paths.
            if (!fileReferences.Contains("System.Core.dll")) compilerParameters.ReferencedAssemblies.Add("System.Core.dll");

            
            using( var provider = new CSharpCodeProvider() )
            {
                CompilerResults results = provider.CompileAssemblyFromSource( compilerParameters, whole_class_code );
                // Every error is formatted with its line and column in the generated source, and
                // all of them are thrown together with that source.
                if( results.Errors.HasErrors )
                {
                    var errors = new List<string>();
                    foreach( CompilerError error in results.Errors )
                    {
                        errors.Add( string.Format( "Line:{0}, col{1} : {2} ", error.Line, error.Column, error.ErrorText ) );
                    }

                    throw new CompileException(
                        "Errors during compilatoion:\n" +
                        string.Join( "\n", errors ),
                        whole_class_code,
                        results.Errors );
                }

                // Returns the first public type of the new assembly; for source built by
                // CombineString, that is the generated runtimeClass_ class.
                return results.CompiledAssembly.ExportedTypes.First();
            }
        }

        /// <summary>
        /// Shared by all instances for the life of the process, and entries are never removed.
        /// </summary>
        static ConcurrentDictionary<string, Type> Compiled = new ConcurrentDictionary<string, Type>();


    }

    /// <summary>
    /// Carries the generated source and the compiler's error collection alongside the readable
    /// message, so a caller can match errors to code.
    /// </summary>
    public class CompileException : Exception
    {
        public CompilerErrorCollection Errors;
        public string Code;

        public CompileException( string message, string code, CompilerErrorCollection errors ) : base( message )
        {
            Errors = errors;
            Code = code;
        }
    }
}
