/// <summary>
/// Void callback types taking zero to four arguments, told apart by their generic parameter count.
/// </summary>
public delegate void Handler();

public delegate void Handler<T1>(T1 param1);

public delegate void Handler<T1, T2>(T1 param1, T2 param2);

public delegate void Handler<T1, T2, T3>(T1 param1, T2 param2, T3 param3);

public delegate void Handler<T1, T2, T3, T4>(T1 param1, T2 param2, T3 param3, T4 param4);
