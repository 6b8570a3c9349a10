using UnityEngine;

/// <summary>
/// A delegate with no arguments.
/// </summary>
public delegate void OVRCallback();

/// <summary>
/// A generic delegate with one argument
/// </summary>
public delegate void OVRCallback<T>(T arg1);

/// <summary>
/// A generic delegate with two arguments
/// </summary>
public delegate void OVRCallback<T, U>(T arg1, U arg2);

/// <summary>
/// A generic delegate with three arguments.
/// </summary>
public delegate void OVRCallback<T, U, V>(T arg1, U arg2, V arg3);
