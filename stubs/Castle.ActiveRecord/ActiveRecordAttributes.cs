// Stand-in for Castle.ActiveRecord (not served on NuGet): only the mapping attributes and the enum that
// MemberBase, Security.Action, Identity and Rule carry. Nothing in the tree starts ActiveRecord, so they
// only record what they are given.
using System;

namespace Castle.ActiveRecord
{
    public enum PrimaryKeyType
    {
        Native,
        Identity,
        Assigned
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActiveRecordAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyAttribute : Attribute
    {
        public string ColumnType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : PropertyAttribute
    {
        public PrimaryKeyAttribute(PrimaryKeyType generator)
        {
            Generator = generator;
        }

        public PrimaryKeyType Generator { get; }
    }
}
