// Stand-in for the DomRegistry that a script engine hands in: this project holds no script
// engine. It records what each registration declares, so that a caller can look the
// declarations up by their script names and call the recorded lambdas on real objects.
namespace AngleSharp.Stubs;

using AngleSharp.Dom;
using AngleSharp.Scripting;
using System;
using System.Collections.Generic;

/// <summary>
/// A registry that records every declaration, merging repeated names.
/// </summary>
public sealed class RecordingRegistry : DomRegistry
{
    /// <summary>
    /// The declared interfaces and mixins by script name.
    /// </summary>
    public Dictionary<String, RecordedType> Types { get; } = new(StringComparer.Ordinal);

    /// <summary>
    /// The declared constant groups by name.
    /// </summary>
    public Dictionary<String, Dictionary<String, Double>> ConstantGroups { get; } = new(StringComparer.Ordinal);

    /// <summary>
    /// The declared literals by enum type.
    /// </summary>
    public Dictionary<Type, Dictionary<Object, String>> LiteralGroups { get; } = new();

    /// <summary>
    /// The declared namespaces by name.
    /// </summary>
    public Dictionary<String, RecordedType> Namespaces { get; } = new(StringComparer.Ordinal);

    /// <summary>
    /// The declared constructor functions by name.
    /// </summary>
    public Dictionary<String, Func<DomArguments, Object>> ConstructorFunctions { get; } = new(StringComparer.Ordinal);

    /// <summary>
    /// The declared globals by name.
    /// </summary>
    public Dictionary<String, Func<IWindow, Object?>> Instances { get; } = new(StringComparer.Ordinal);

    /// <inheritdoc />
    public override DomTypeRegistration<T> Type<T>(String name) => new TypeRecorder<T>(Declare(Types, name, false, typeof(T)));

    /// <inheritdoc />
    public override DomTypeRegistration<T> Mixin<T>(String name) => new TypeRecorder<T>(Declare(Types, name, true, typeof(T)));

    /// <inheritdoc />
    public override DomConstantsRegistration Constants(String name)
    {
        if (!ConstantGroups.TryGetValue(name, out var group))
        {
            ConstantGroups[name] = group = new Dictionary<String, Double>(StringComparer.Ordinal);
        }

        return new ConstantsRecorder(group);
    }

    /// <inheritdoc />
    public override DomLiteralsRegistration<TEnum> Literals<TEnum>()
    {
        if (!LiteralGroups.TryGetValue(typeof(TEnum), out var literals))
        {
            LiteralGroups[typeof(TEnum)] = literals = new Dictionary<Object, String>();
        }

        return new LiteralsRecorder<TEnum>(literals);
    }

    /// <inheritdoc />
    public override DomNamespaceRegistration Namespace(String name) => new NamespaceRecorder(Declare(Namespaces, name, false, null));

    /// <inheritdoc />
    public override void ConstructorFunction<T>(String name, Func<DomArguments, T> create, Int32 length = 0) =>
        ConstructorFunctions[name] = a => create(a);

    /// <inheritdoc />
    public override void Instance(String name, Func<IWindow, Object?> create) => Instances[name] = create;

    private static RecordedType Declare(Dictionary<String, RecordedType> map, String name, Boolean isMixin, Type? type)
    {
        if (!map.TryGetValue(name, out var recorded))
        {
            map[name] = recorded = new RecordedType(name, isMixin);
        }

        if (type != null && !recorded.ClrTypes.Contains(type))
        {
            recorded.ClrTypes.Add(type);
        }

        return recorded;
    }

    private sealed class ConstantsRecorder(Dictionary<String, Double> group) : DomConstantsRegistration
    {
        public override DomConstantsRegistration Constant(String name, Double value)
        {
            group[name] = value;
            return this;
        }
    }

    private sealed class LiteralsRecorder<TEnum>(Dictionary<Object, String> literals) : DomLiteralsRegistration<TEnum>
        where TEnum : struct, Enum
    {
        public override DomLiteralsRegistration<TEnum> Literal(TEnum value, String literal)
        {
            literals[value] = literal;
            return this;
        }
    }

    private sealed class NamespaceRecorder(RecordedType type) : DomNamespaceRegistration
    {
        public override DomNamespaceRegistration Static(String name, Func<DomArguments, Object?> invoke, Int32 length = 0) =>
            Add(name, new RecordedMember(MemberKind.Static) { Invoke = (_, a) => invoke(a), Length = length });

        public override DomNamespaceRegistration Static(String name, Func<DomArguments, Object?> invoke, DomSignature signature) =>
            Add(name, new RecordedMember(MemberKind.Static) { Invoke = (_, a) => invoke(a), Signature = signature });

        public override DomNamespaceRegistration StaticProperty<TValue>(String name, Func<TValue> getter, Action<TValue>? setter = null) =>
            Add(name, new RecordedMember(MemberKind.StaticProperty) { Get = _ => getter(), Set = setter == null ? null : (_, v) => setter((TValue)v!) });

        public override DomNamespaceRegistration StaticProperty<TValue>(String name, Func<IWindow, TValue> getter, Action<IWindow, TValue>? setter = null) =>
            Add(name, new RecordedMember(MemberKind.StaticProperty) { Get = w => getter((IWindow)w), Set = setter == null ? null : (w, v) => setter((IWindow)w, (TValue)v!) });

        public override DomNamespaceRegistration Constant(String name, Double value)
        {
            type.Constants[name] = value;
            return this;
        }

        private NamespaceRecorder Add(String name, RecordedMember member)
        {
            type.Add(name, member);
            return this;
        }
    }

    private sealed class TypeRecorder<T>(RecordedType type) : DomTypeRegistration<T>
        where T : class
    {
        public override DomTypeRegistration<T> Inherits<TBase>()
        {
            type.Inherits.Add(typeof(TBase));
            return this;
        }

        public override DomTypeRegistration<T> Includes<TMixin>()
        {
            type.Includes.Add(typeof(TMixin));
            return this;
        }

        public override DomTypeRegistration<T> WithoutInterfaceObject()
        {
            type.HasInterfaceObject = false;
            return this;
        }

        public override DomTypeRegistration<T> InNamespace(String name)
        {
            type.Namespace = name;
            return this;
        }

        public override DomTypeRegistration<T> Alias(String name)
        {
            type.Aliases.Add(name);
            return this;
        }

        public override DomTypeRegistration<T> Constructor(Func<DomArguments, T> create, Int32 length = 0) =>
            AddConstructor(new RecordedMember(MemberKind.Constructor) { Invoke = (_, a) => create(a), Length = length });

        public override DomTypeRegistration<T> Constructor(Func<DomArguments, T> create, DomSignature signature) =>
            AddConstructor(new RecordedMember(MemberKind.Constructor) { Invoke = (_, a) => create(a), Signature = signature });

        public override DomTypeRegistration<T> Property<TValue>(String name, Func<T, TValue> getter, Action<T, TValue>? setter = null, DomPropertyFlags flags = DomPropertyFlags.None) =>
            Add(name, new RecordedMember(MemberKind.Property) { Get = t => getter((T)t), Set = setter == null ? null : (t, v) => setter((T)t, (TValue)v!), Flags = flags });

        public override DomTypeRegistration<T> ForwardingProperty<TValue>(String name, Func<T, TValue> getter, String forwardTo) =>
            Add(name, new RecordedMember(MemberKind.Property) { Get = t => getter((T)t), ForwardTo = forwardTo });

        public override DomTypeRegistration<T> Method(String name, Func<T, DomArguments, Object?> invoke, Int32 length = 0) =>
            Add(name, new RecordedMember(MemberKind.Method) { Invoke = (t, a) => invoke((T)t!, a), Length = length });

        public override DomTypeRegistration<T> Method(String name, Action<T, DomArguments> invoke, Int32 length = 0) =>
            Add(name, new RecordedMember(MemberKind.Method) { Invoke = (t, a) => { invoke((T)t!, a); return null; }, Length = length });

        public override DomTypeRegistration<T> Method(String name, Func<T, DomArguments, Object?> invoke, DomSignature signature) =>
            Add(name, new RecordedMember(MemberKind.Method) { Invoke = (t, a) => invoke((T)t!, a), Signature = signature });

        public override DomTypeRegistration<T> Method(String name, Action<T, DomArguments> invoke, DomSignature signature) =>
            Add(name, new RecordedMember(MemberKind.Method) { Invoke = (t, a) => { invoke((T)t!, a); return null; }, Signature = signature });

        public override DomTypeRegistration<T> EventHandler(String name, Action<T, DomEventHandler> add, Action<T, DomEventHandler> remove) =>
            Add(name, new RecordedMember(MemberKind.EventHandler) { AddHandler = (t, h) => add((T)t, h), RemoveHandler = (t, h) => remove((T)t, h) });

        public override DomTypeRegistration<T> Constant(String name, Double value)
        {
            type.Constants[name] = value;
            return this;
        }

        public override DomTypeRegistration<T> Static(String name, Func<DomArguments, Object?> invoke, Int32 length = 0) =>
            Add(name, new RecordedMember(MemberKind.Static) { Invoke = (_, a) => invoke(a), Length = length });

        public override DomTypeRegistration<T> Static(String name, Func<DomArguments, Object?> invoke, DomSignature signature) =>
            Add(name, new RecordedMember(MemberKind.Static) { Invoke = (_, a) => invoke(a), Signature = signature });

        public override DomTypeRegistration<T> StaticProperty<TValue>(String name, Func<TValue> getter, Action<TValue>? setter = null) =>
            Add(name, new RecordedMember(MemberKind.StaticProperty) { Get = _ => getter(), Set = setter == null ? null : (_, v) => setter((TValue)v!) });

        public override DomTypeRegistration<T> StaticProperty<TValue>(String name, Func<IWindow, TValue> getter, Action<IWindow, TValue>? setter = null) =>
            Add(name, new RecordedMember(MemberKind.StaticProperty) { Get = w => getter((IWindow)w), Set = setter == null ? null : (w, v) => setter((IWindow)w, (TValue)v!) });

        public override DomTypeRegistration<T> Indexer(Func<T, Int32, Object?> getter)
        {
            type.Indexer = (t, i) => getter((T)t, i);
            return this;
        }

        public override DomTypeRegistration<T> Collection(Func<T, Int32> length, Func<T, Int32, Object?> item)
        {
            type.CollectionLength = t => length((T)t);
            type.CollectionItem = (t, i) => item((T)t, i);
            return this;
        }

        public override DomTypeRegistration<T> NamedIndexer<TValue>(Func<T, String, TValue> getter, Action<T, String, TValue>? setter = null)
        {
            type.NamedGetter = (t, n) => getter((T)t, n);
            type.NamedSetter = setter == null ? null : (t, n, v) => setter((T)t, n, (TValue)v!);
            return this;
        }

        private TypeRecorder<T> Add(String name, RecordedMember member)
        {
            type.Add(name, member);
            return this;
        }

        private TypeRecorder<T> AddConstructor(RecordedMember member)
        {
            type.Constructors.Add(member);
            return this;
        }
    }
}

/// <summary>
/// The kinds of a recorded member.
/// </summary>
public enum MemberKind
{
    /// <summary>A property.</summary>
    Property,
    /// <summary>An operation.</summary>
    Method,
    /// <summary>An event handler attribute.</summary>
    EventHandler,
    /// <summary>A constructor.</summary>
    Constructor,
    /// <summary>A static operation.</summary>
    Static,
    /// <summary>A static property.</summary>
    StaticProperty,
}

/// <summary>
/// What the registrations declared under one script name.
/// </summary>
public sealed class RecordedType(String name, Boolean isMixin)
{
    /// <summary>The script name.</summary>
    public String Name { get; } = name;

    /// <summary>True when declared as a mixin.</summary>
    public Boolean IsMixin { get; } = isMixin;

    /// <summary>The CLR types registered under the name.</summary>
    public List<Type> ClrTypes { get; } = new();

    /// <summary>The CLR types it inherits.</summary>
    public List<Type> Inherits { get; } = new();

    /// <summary>The CLR types of the mixins it includes.</summary>
    public List<Type> Includes { get; } = new();

    /// <summary>The aliases of the name.</summary>
    public List<String> Aliases { get; } = new();

    /// <summary>False when declared without an interface object.</summary>
    public Boolean HasInterfaceObject { get; set; } = true;

    /// <summary>The namespace it is placed in, if any.</summary>
    public String? Namespace { get; set; }

    /// <summary>The overloads of each member, by name, in order of declaration.</summary>
    public Dictionary<String, List<RecordedMember>> Members { get; } = new(StringComparer.Ordinal);

    /// <summary>The constructor overloads.</summary>
    public List<RecordedMember> Constructors { get; } = new();

    /// <summary>The constants.</summary>
    public Dictionary<String, Double> Constants { get; } = new(StringComparer.Ordinal);

    /// <summary>The numeric indexer, if any.</summary>
    public Func<Object, Int32, Object?>? Indexer { get; set; }

    /// <summary>The length of the collection, if any.</summary>
    public Func<Object, Int32>? CollectionLength { get; set; }

    /// <summary>The item of the collection, if any.</summary>
    public Func<Object, Int32, Object?>? CollectionItem { get; set; }

    /// <summary>The named getter, if any.</summary>
    public Func<Object, String, Object?>? NamedGetter { get; set; }

    /// <summary>The named setter, if any.</summary>
    public Action<Object, String, Object?>? NamedSetter { get; set; }

    /// <summary>
    /// Gets the only or the first overload of the named member.
    /// </summary>
    public RecordedMember this[String name] => Members[name][0];

    internal void Add(String name, RecordedMember member)
    {
        if (!Members.TryGetValue(name, out var overloads))
        {
            Members[name] = overloads = new List<RecordedMember>();
        }

        overloads.Add(member);
    }
}

/// <summary>
/// One declared member with the lambdas that it was declared with.
/// </summary>
public sealed class RecordedMember(MemberKind kind)
{
    /// <summary>The kind of the member.</summary>
    public MemberKind Kind { get; } = kind;

    /// <summary>The getter of a property (of the window for a static property).</summary>
    public Func<Object, Object?>? Get { get; init; }

    /// <summary>The setter of a property, if any.</summary>
    public Action<Object, Object?>? Set { get; init; }

    /// <summary>The invocation of an operation or constructor (the target is null for statics).</summary>
    public Func<Object?, DomArguments, Object?>? Invoke { get; init; }

    /// <summary>The adder of an event handler.</summary>
    public Action<Object, DomEventHandler>? AddHandler { get; init; }

    /// <summary>The remover of an event handler.</summary>
    public Action<Object, DomEventHandler>? RemoveHandler { get; init; }

    /// <summary>The signature, if declared with one.</summary>
    public DomSignature? Signature { get; init; }

    /// <summary>The declared length, if declared without a signature.</summary>
    public Int32 Length { get; init; }

    /// <summary>The property flags.</summary>
    public DomPropertyFlags Flags { get; init; }

    /// <summary>The forwarding target of a property, if any.</summary>
    public String? ForwardTo { get; init; }

    /// <summary>
    /// Calls the member on the target with the given argument values.
    /// </summary>
    public Object? Call(Object? target, params Object?[] values) => Invoke!(target, ValueArguments.Of(null, values));
}
