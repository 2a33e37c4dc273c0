/*
 * Delegate type for a parameterless function that returns a Unity Coroutine.
 */
using UnityEngine;

public delegate Coroutine PreLoadFunc();
