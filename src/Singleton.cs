/*
 * Creates one shared T per type argument with its parameterless constructor the first time
 * Instance is read.
 */
using System;
using UnityEngine;

public class Singleton<T>
  where T : class, new()
{
  private static T instance;
  public static T Instance
  {
    get {
      if (Singleton<T>.instance == null)
        Singleton<T>.instance = Activator.CreateInstance<T> ();
      return Singleton<T>.instance;
    }
  }
  
  public void Idle ()
  {
  }
}
