// Stand-in for the ReactiveUI.Fody package's weaver: rewrites the setter of every [Reactive] auto-property so a
// change raises PropertyChanging/PropertyChanged: RaiseAndSetIfChanged on IReactiveObject types, otherwise the
// class's own RaisePropertyChanged(string) or OnPropertyChanged(string) (BindableObject, RealmObject).
using System.Collections.Generic;
using System.Linq;
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;

public class ModuleWeaver : BaseModuleWeaver
{
    const string AttributeName = "ReactiveUI.Fody.Helpers.ReactiveAttribute";
    MethodReference raiseAndSetIfChanged;

    public override IEnumerable<string> GetAssembliesForScanning() => Enumerable.Empty<string>();

    /// <summary>
    /// Only [Reactive] is woven here; the package also weaves [ObservableAsProperty] properties.
    /// </summary>
    public override void Execute()
    {
        foreach (var type in ModuleDefinition.GetTypes().ToList())
            foreach (var property in type.Properties.Where(p => p.CustomAttributes.Any(a => a.AttributeType.FullName == AttributeName)))
                Weave(type, property);
    }

    void Weave(TypeDefinition type, PropertyDefinition property)
    {
        var field = type.Fields.FirstOrDefault(f => f.Name == $"<{property.Name}>k__BackingField");
        var setter = property.SetMethod;
        if (field == null || setter == null)
        {
            WriteError($"[Reactive] {type.FullName}.{property.Name} must be an auto-property with a setter", property.GetMethod);
            return;
        }
        TypeReference self = type;
        FieldReference fieldRef = field;
        if (type.HasGenericParameters)
        {
            var instance = new GenericInstanceType(type);
            foreach (var parameter in type.GenericParameters) instance.GenericArguments.Add(parameter);
            self = instance;
            fieldRef = new FieldReference(field.Name, field.FieldType, instance);
        }

        setter.Body.Instructions.Clear();
        setter.DebugInformation.SequencePoints.Clear();
        var il = setter.Body.GetILProcessor();
        if (Implements(type, "ReactiveUI.IReactiveObject"))
        {
            var call = new GenericInstanceMethod(RaiseAndSetIfChanged());
            call.GenericArguments.Add(self);
            call.GenericArguments.Add(property.PropertyType);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldflda, fieldRef);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldstr, property.Name);
            il.Emit(OpCodes.Call, call);
            il.Emit(OpCodes.Pop);
            il.Emit(OpCodes.Ret);
            return;
        }

        // The package weaves [Reactive] only in IReactiveObject classes; this fallback to the
        // class's own notifier exists only here.
        var notify = FindNotifier(type, self, "RaisePropertyChanged") ?? FindNotifier(type, self, "OnPropertyChanged");
        if (notify == null)
        {
            WriteError($"[Reactive] {type.FullName}.{property.Name}: the class is no IReactiveObject and has no RaisePropertyChanged(string)/OnPropertyChanged(string)", property.GetMethod);
            return;
        }
        var ret = Instruction.Create(OpCodes.Ret);
        var equals = new MethodReference("Equals", ModuleDefinition.TypeSystem.Boolean, ModuleDefinition.TypeSystem.Object);
        equals.Parameters.Add(new ParameterDefinition(ModuleDefinition.TypeSystem.Object));
        equals.Parameters.Add(new ParameterDefinition(ModuleDefinition.TypeSystem.Object));
        var boxed = property.PropertyType.IsValueType || property.PropertyType.IsGenericParameter;
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldfld, fieldRef);
        if (boxed) il.Emit(OpCodes.Box, property.PropertyType);
        il.Emit(OpCodes.Ldarg_1);
        if (boxed) il.Emit(OpCodes.Box, property.PropertyType);
        il.Emit(OpCodes.Call, equals);
        il.Emit(OpCodes.Brtrue, ret);
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldarg_1);
        il.Emit(OpCodes.Stfld, fieldRef);
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldstr, property.Name);
        il.Emit(OpCodes.Callvirt, notify);
        il.Append(ret);
    }

    static bool Implements(TypeDefinition type, string interfaceName)
    {
        for (var t = type; t != null; t = t.BaseType?.Resolve())
            if (t.Interfaces.Any(i => i.InterfaceType.FullName == interfaceName || Implements(i.InterfaceType.Resolve(), interfaceName)))
                return true;
        return false;
    }

    MethodReference FindNotifier(TypeDefinition type, TypeReference self, string name)
    {
        for (var t = type; t != null; t = t.BaseType?.Resolve())
        {
            var method = t.Methods.FirstOrDefault(m => m.Name == name && !m.IsStatic && m.Parameters.Count == 1
                && m.Parameters[0].ParameterType.FullName == "System.String");
            if (method == null) continue;
            if (!t.HasGenericParameters) return ModuleDefinition.ImportReference(method);
            if (t != type) return null;
            var onSelf = new MethodReference(method.Name, method.ReturnType, self) { HasThis = true };
            onSelf.Parameters.Add(new ParameterDefinition(method.Parameters[0].ParameterType));
            return onSelf;
        }
        return null;
    }

    MethodReference RaiseAndSetIfChanged()
    {
        if (raiseAndSetIfChanged != null) return raiseAndSetIfChanged;
        var reactiveUi = ModuleDefinition.AssemblyReferences.First(a => a.Name == "ReactiveUI");
        var extensions = ModuleDefinition.AssemblyResolver.Resolve(reactiveUi).MainModule.GetType("ReactiveUI.IReactiveObjectExtensions");
        var method = extensions.Methods.First(m => m.Name == "RaiseAndSetIfChanged" && m.Parameters.Count == 4);
        return raiseAndSetIfChanged = ModuleDefinition.ImportReference(method);
    }
}
