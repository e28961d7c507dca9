// The handlers of Messenger, Messenger<T> and Messenger<T, U>.
public delegate void OnMessageDelegate();
public delegate void OnMessageDelegate<T>(T arg1);
public delegate void OnMessageDelegate<T, U>(T arg1, U arg2);
