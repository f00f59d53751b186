namespace AngleSharp.Dom;

using System;

/// <summary>
/// A processing instruction node.
/// </summary>
public sealed class ProcessingInstruction : CharacterData, IProcessingInstruction
{
    /// <summary>
    /// Creates a new processing instruction.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    /// <param name="target">The target of the instruction.</param>
    /// <param name="data">The data of the instruction.</param>
    public ProcessingInstruction(Document owner, String target, String data)
        : base(owner, NodeType.ProcessingInstruction, data)
    {
        Target = target;
    }

    /// <inheritdoc />
    public String Target { get; }

    /// <inheritdoc />
    public override String NodeName => Target;

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep) => new ProcessingInstruction(owner, Target, Data);
}
