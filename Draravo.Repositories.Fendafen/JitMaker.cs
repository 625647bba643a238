/*
 * Builds, at run time, a class that implements a given interface T by forwarding every property,
 * indexer and method, plus three object overrides, to a Jit<T>, so the real object is created only
 * on first use. The class is written as C# source into a StringBuilder, compiled in memory with
 * the CodeDom C# provider, and the resulting assembly is cached per interface type. Writing the
 * source also collects the files of every assembly the type names refer to, and Compile passes
 * those files as references, so all source must be built before Compile runs.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Draravo.Repositories.Fendafen
{
    public class JitMaker : IJitMaker
    {
        /// <summary>
        /// Makes each generated namespace and output file name unique within the process. It is
        /// static and only counted up under the AssemblyCache lock.
        /// </summary>
        static int _number;
        
        /// <summary>
        /// Used as a set of module file paths, with the same path as both key and value; it belongs
        /// to the instance and keeps growing across interfaces.
        /// </summary>
        private readonly Dictionary<string, string> _referencedAssemblies = new Dictionary<string, string>();
        /// <summary>
        /// Shared by all instances and locked while it is read or filled, so only the first call for
        /// an interface compiles.
        /// </summary>
        private static readonly Dictionary<Type, Assembly> AssemblyCache = new Dictionary<Type, Assembly>();

        public JitMaker()
        {}

        private static void AssertIsInterface(Type type)
        {
            if (!type.IsInterface)
            {
                throw new ArgumentException("JitMaker only works with interfaces.");
            }
        }

        public T CreateJitWrapperFor<T>(Func<T> func) where T : class
        {
            var interfaceType = typeof(T);

            AssertIsInterface(interfaceType);

            Assembly assembly;

            // Compilation happens while this lock is held, so concurrent first calls for any
            // interfaces wait for each other.
            lock (AssemblyCache)
            {
                if (AssemblyCache.ContainsKey(interfaceType))
                {
                    assembly = AssemblyCache[interfaceType];
                }
                else
                {
                    assembly = CreateDynamicAssembly<T>();
                    AssemblyCache.Add(interfaceType, assembly);
                }
            }

            // The generated source declares a single class, so the compiled assembly's first type
            // is the wrapper.
            var types = assembly.GetTypes();
            var dynamicType = types[0];

            if (dynamicType == null) throw new ArgumentException("Failed to load correct type");

            // The wrapper's only constructor takes the Func<T> and hands it to a new Jit<T>; func
            // is not called here.
            return (T) Activator.CreateInstance(dynamicType, new object[] {func});
        }

        private Assembly CreateDynamicAssembly<T>()
        {
            // Example: the first compile gets DynamicNameSpace0, which also names the temp output
            // file DynamicNameSpace0.dll.
            var namespaceName = "DynamicNameSpace" + _number++;

            var builder = new StringBuilder();
            builder.AppendFormatLine("namespace {0} {{", namespaceName);
            {
                var interfaceType = typeof(T);

                AddReferenceToAssembly(interfaceType);
                AddReferenceToAssembly(typeof(Func<T>));
                AddReferenceToAssembly(typeof(Jit<T>));

                var name = ClassName(interfaceType);

                // Generated shape for an interface N.IFoo: namespace DynamicNameSpaceK { public
                // class JitIFoo : N.IFoo{ the Jit field, the constructor, the object overrides,
                // then one explicit member per interface member } }.
                CreateClass(builder, interfaceType, name);
                {
                    DeclareField(builder, interfaceType);

                    CreateConstructor(builder, interfaceType, name);

                    AddObjectMethods(builder);

                    ImplementType(builder, interfaceType);
                }
                builder.EndCurly();
            }
            builder.EndCurly();

            var result = Compile(builder.ToString(), namespaceName);
            return result.CompiledAssembly;
        }

        private static void AddObjectMethods(StringBuilder builder)
        {
            // These force the model to load as well, so logging the wrapper or putting it in a
            // hash set runs the factory.
            builder.AppendLine("public override string ToString() { return _model.Get().ToString(); }");
            builder.AppendLine("public override int GetHashCode() { return _model.Get().GetHashCode(); }");
            builder.AppendLine("public override bool Equals(object obj) { return _model.Get().Equals(obj); }");
        }

        private void ImplementType(StringBuilder builder, Type interfaceType)
        {
            AddProperties(builder, interfaceType);
            AddMethods(builder, interfaceType);

            // GetProperties and GetMethods on an interface return only its own members, while
            // GetInterfaces returns every inherited interface, so each inherited member is emitted
            // here under its declaring interface's name.
            foreach (var inheritedInterface in interfaceType.GetInterfaces())
            {
                AddProperties(builder, inheritedInterface);
                AddMethods(builder, inheritedInterface);
            }
        }

        private string ClassName(Type type)
        {
            // Example: N.IFoo gives JitIFoo, and a generic N.IBar<System.Int32> is cut at "<" to
            // N.IBar and gives JitIBar.
            var typeName = TypeName(type);

            var index = typeName.IndexOf("<");

            if (index == -1)
            {
                index = typeName.Length;
            }

            typeName = typeName.Substring(0, index);

            index = typeName.LastIndexOf(".", index);

            return "Jit" + typeName.Substring(index + 1);
        }

        private void AddMethods(StringBuilder builder, Type interfaceType)
        {
            var methods = interfaceType.GetMethods();

            foreach (var method in methods)
            {
                // Property accessors are skipped here because AddProperties emits them.
                if (method.Name.StartsWith("get_") || method.Name.StartsWith("set_"))
                {
                    continue;
                }

                CreateMethodSignature(method, builder, interfaceType);
                
                var statement = "";

                // Example: int Count(out int n) on N.IFoo becomes System.Int32 N.IFoo.Count(out
                // System.Int32 n) { return _model.Get().Count(out n); }.
                if (method.ReturnType != typeof(void))
                {
                    statement += "return ";
                }

                // Parameter names are forwarded with their ref or out modifiers.
                var parameterNames = GetParameterNames(method.GetParameters());
                statement += "_model.Get()." + method.Name + "(" + parameterNames + ");";
                builder.AppendLine(statement);
                builder.EndCurly();
            }
        }

        private string GetParameterNames(IEnumerable<ParameterInfo> infos)
        {
            var list = new List<string>();

            foreach (var info in infos)
            {
                list.Add(Modifier(info) + info.Name);
            }

            return string.Join(",", list.ToArray());
        }

        private void CreateMethodSignature(MethodInfo method, StringBuilder builder, Type interfaceType)
        {
            var returnType = TypeName(method.ReturnType);
            var parameters = GetParameterWithTypes(method.GetParameters());
            // Members are implemented explicitly as Interface.Member, which is why no access
            // modifier is written.
            builder.AppendFormatLine("{0} {1}.{2}({3}) {{", returnType, TypeName(interfaceType), method.Name,
                parameters);
        }

        private string GetParameterWithTypes(IEnumerable<ParameterInfo> infos)
        {
            var result = "";

            var first = true;

            foreach (var info in infos)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    result += ", ";
                }

                // A by-ref type is written as its element type after the modifier, since a name
                // such as System.Int32& is not valid source.
                result += Modifier(info) + TypeName(info.ParameterType.IsByRef ? info.ParameterType.GetElementType() : info.ParameterType) + " " + info.Name;
            }

            return result;
        }

        private static string Modifier(ParameterInfo info)
        {
            // A by-ref parameter marked IsOut becomes out, and every other by-ref parameter
            // becomes ref.
            return info.ParameterType.IsByRef ? (info.IsOut ? "out " : "ref ") : "";
        }

        private string TypeName(Type type)
        {
            if (type == typeof(void))
            {
                return "void";
            }

            // Every type named in the source registers its assembly file, which is how parameter,
            // return and generic argument types become compiler references.
            AddReferenceToAssembly(type);

            if (type.IsGenericType)
            {
                var genericArguments = type.GetGenericArguments();

                // Example: List<string> has a FullName starting System.Collections.Generic.List`1,
                // so the text before the backtick plus the recursively named arguments give
                // System.Collections.Generic.List<System.String>.
                var index = type.FullName.IndexOf("`");

                var result = type.FullName.Substring(0, index).Replace('+', '.') + "<";

                var first = true;
                foreach (var argument in genericArguments)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        result += ", ";
                    }

                    result += TypeName(argument);
                }

                result += ">";

                return result;
            }

            // FullName uses "+" for nested types, which C# source writes as ".".
            return type.FullName.Replace('+', '.');
        }

        private void AddProperties(StringBuilder builder, Type interfaceType)
        {
            var properties = interfaceType.GetProperties();

            foreach (var propertyInfo in properties)
            {
                // An indexer is declared as this[...] and forwarded as [...].
                var indexParameters = propertyInfo.GetIndexParameters();
                var member = indexParameters.Length == 0 ? propertyInfo.Name : "this[" + GetParameterWithTypes(indexParameters) + "]";
                var access = indexParameters.Length == 0 ? "." + propertyInfo.Name : "[" + GetParameterNames(indexParameters) + "]";
                builder.AppendFormatLine("{0} {1}.{2} {{", TypeName(propertyInfo.PropertyType),
                    TypeName(interfaceType), member);

                // Only the accessors the interface declares are emitted. For example, an indexer
                // with only a getter on N.IFoo becomes System.String N.IFoo.this[System.Int32 i] {
                // get { return _model.Get()[i]; } }.
                if (propertyInfo.CanRead)
                {
                    builder.AppendFormatLine("get {{ return _model.Get(){0}; }}", access);
                }

                if (propertyInfo.CanWrite)
                {
                    builder.AppendFormatLine("set {{ _model.Get(){0} = value; }}", access);
                }

                builder.EndCurly();
            }
        }

        private void AddReferenceToAssembly(Type type)
        {
            // The module's file path identifies the assembly, and a repeated path is added only
            // once.
            var fileName = type.Module.FullyQualifiedName;

            if (fileName != null && !_referencedAssemblies.ContainsKey(fileName))
            {
                _referencedAssemblies.Add(fileName, fileName);
            }
        }

        private void DeclareField(StringBuilder builder, Type interfaceType)
        {
            // Full namespaces are spelled out because the generated source has no using
            // directives.
            builder.AppendLine("private readonly Draravo.Repositories.Fendafen.Jit<" + TypeName(interfaceType) + "> _model;");
        }

        private void CreateConstructor(StringBuilder builder, Type interfaceType, string name)
        {
            builder.AppendFormatLine("public {0}(System.Func<{1}> function) {{ ", name,
                TypeName(interfaceType));
            builder.AppendFormatLine("_model = new Draravo.Repositories.Fendafen.Jit<{0}>(function);",
                TypeName(interfaceType));
            builder.AppendLine("}");
        }

        private void CreateClass(StringBuilder builder, Type interfaceType, string className)
        {
            builder.AppendFormatLine("public class {0} : {1}{{", className, TypeName(interfaceType));
        }

        private CompilerResults Compile(string source, string ns)
        {
            var codeProvider = CodeDomProvider.CreateProvider("CSharp");
            var options = new CompilerParameters();

            // These base framework assemblies are always referenced, in addition to the collected
            // files.
            options.ReferencedAssemblies.Add("mscorlib.dll");
            options.ReferencedAssemblies.Add("System.dll");
            options.ReferencedAssemblies.Add("System.Core.dll");
            options.ReferencedAssemblies.Add("System.Windows.Forms.dll");

            foreach (var key in _referencedAssemblies.Keys)
            {
                options.ReferencedAssemblies.Add(key);
            }

            // The assembly is loaded in memory, and OutputAssembly still gives it a temp-path name
            // that is unique per namespace.
            options.GenerateInMemory = true;
            options.OutputAssembly = Path.Combine(Path.GetTempPath(), ns + ".dll");

            CompilerResults result = codeProvider.CompileAssemblyFromSource(options, source);

            // Example message: "1 Errors:" followed by one "Line: n - text" entry per error, a
            // blank line and the full generated source.
            if (result.Errors.HasErrors)
            {
                var message = result.Errors.Count + " Errors:";
                for (int i = 0; i < result.Errors.Count; i++)
                {
                    var error = result.Errors[i];
                    message += "\r\nLine: " + error.Line + " - " + error.ErrorText;
                }

                message += "\r\n";
                message += "\r\n";
                message += source;

                throw new Exception(message);
            }

            return result;
        }
    }
}
