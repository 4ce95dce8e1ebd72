using System;

namespace JDELogAnalyzer.Annotations
{
    /// <summary>Specify how the content of the collection is changed.</summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>Method does not change the content of the collection.</summary>
        None = 0x0,

        /// <summary>Method only reads the content of the collection.</summary>
        Read = 0x1,

        /// <summary>Method can change the content of the collection but does not add new elements.</summary>
        ModifyExistingContent = 0x2,

        /// <summary>Method can add new elements to the collection.</summary>
        UpdatedContent = 0x6
    }
}
