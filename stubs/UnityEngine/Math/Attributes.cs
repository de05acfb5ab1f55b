// Stand-in for UnityEngine's inspector and component attributes: markers, RequireComponent read by the core.
using System;

namespace UnityEngine;
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public sealed class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class TooltipAttribute : Attribute
{
	public TooltipAttribute(string tooltip) { }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
	public Type m_Type0;

	public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}
