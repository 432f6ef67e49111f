// Stand-in for the NGUI widget kit's EventDelegate: a target and a method name, with parameters
// sized to the method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		public Type expectedType = typeof(void);
		object mValue;
		public Parameter() { }
		public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }
		// With a field name, the value is read from that field or property of obj.
		public object value
		{
			get
			{
				if (mValue != null || obj == null || string.IsNullOrEmpty(this.field)) return mValue ?? obj;
				Type type = obj.GetType();
				PropertyInfo property = type.GetProperty(this.field);
				return property != null ? property.GetValue(obj) : type.GetField(this.field)?.GetValue(obj);
			}
			set { mValue = value; }
		}
	}

	MonoBehaviour mTarget;
	string mMethodName;
	MethodInfo mMethod;
	public Parameter[] parameters;

	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	void Set(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		mMethod = null;
		for (Type t = target?.GetType(); t != null && mMethod == null && methodName != null; t = t.BaseType)
			mMethod = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.FirstOrDefault(m => m.Name == methodName);
		int count = mMethod == null ? 0 : mMethod.GetParameters().Length;
		parameters = new Parameter[count];
		for (int i = 0; i < count; i++) parameters[i] = new Parameter();
	}

	public bool Execute()
	{
		if (mTarget == null || mMethod == null) return false;
		object[] args = parameters.Select(p => p?.value).ToArray();
		try { mMethod.Invoke(mTarget, args.Length == 0 ? null : args); }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		return true;
	}

	/// <summary>
	/// Every delegate runs on each call and stays in the list; NGUI's Execute also removes one-shot
	/// delegates after they run, which this stub does not have.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null) del.Execute();
		}
	}

	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other == null) return false;
		return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}
	public override int GetHashCode() { return mMethodName == null ? 0 : mMethodName.GetHashCode(); }

	// A delegate to the same target and method is added once.
	public static EventDelegate Add(List<EventDelegate> list, EventDelegate ev)
	{
		foreach (EventDelegate del in list)
			if (del != null && del.Equals(ev)) return del;
		list.Add(ev);
		return ev;
	}
}
