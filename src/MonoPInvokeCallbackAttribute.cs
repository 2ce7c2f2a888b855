/*
 * Declares an attribute whose constructor takes a Type argument and discards it.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
  public MonoPInvokeCallbackAttribute(Type type) {}
}
