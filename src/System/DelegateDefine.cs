/// <summary>
/// Declares project-wide enums for app version, dinosaur state and part titles, a string delegate
/// in System, and callback delegates taking zero to three typed arguments.
/// </summary>
public enum AuthVersion
{
	Dinosaurs,
	MenShen,
	Spaces,
	Other
}

public enum DinoState
{
	Idle,
	Run,
	Frozen,
	Eat,
	Lost,
	Win,
	Pause
}

public enum Title
{
	radar,
	gun,
	engine,
	wing,
	no
}

namespace System
{
	/// <summary>
	/// 特定场景的delegate,不要在新场景用这里的delegate
	/// </summary>
	public delegate void ActionStr(string str);
}

public delegate void CallBack();
public delegate void CallBack<T>(T t);
public delegate void CallBack<T, V>(T t, V v);
public delegate void CallBack<T, V, U>(T t, V v, U u);
