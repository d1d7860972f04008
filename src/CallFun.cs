/// <summary>
/// Listener kept by EventManager under an event name; it takes the object the event was raised with.
/// </summary>
public delegate void CallFun(object obj);

/// <summary>
/// Listener fired by EventManager.excute_1; the last one's answer is returned.
/// </summary>
public delegate bool CallFun_1(object obj);
