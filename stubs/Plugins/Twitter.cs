// Stand-in for Stan's Assets' singleton and Twitter plug-in (SA.Common.Pattern.Singleton,
// SPTwitter, TWResult) and TwitterKit.Unity's TwitterSession and ApiError (types only). Sign-in and
// posting answer success through their events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public class Singleton<T> where T : class, new()
	{
		static T instance;
		public static T Instance { get { return instance ?? (instance = new T()); } }
	}
}

public class TWResult
{
	public TWResult(bool succeeded) { IsSucceeded = succeeded; }
	public bool IsSucceeded { get; private set; }
}

public class SPTwitter
{
	public event Action<TWResult> OnTwitterInitedAction = delegate { };
	public event Action<TWResult> OnAuthCompleteAction = delegate { };
	public event Action<TWResult> OnPostingCompleteAction = delegate { };

	public bool IsAuthed { get; private set; }
	public readonly List<string> posts = new List<string>();

	/// <summary>
	/// Each answer fires inside the call itself, before it returns, where the plug-in answers later
	/// from the device.
	/// </summary>
	public void Init() { OnTwitterInitedAction(new TWResult(true)); }
	public void AuthenticateUser()
	{
		IsAuthed = true;
		OnAuthCompleteAction(new TWResult(true));
	}
	public void Post(string status, Texture2D texture)
	{
		posts.Add(status);
		OnPostingCompleteAction(new TWResult(true));
	}
}

namespace TwitterKit.Unity
{
	public class TwitterSession
	{
		public long id;
	}

	public class ApiError
	{
		public int code;
		public string message;
		public override string ToString() { return code + " " + message; }
	}
}
