/*
 * Abstract factory: subclasses build a T for a container U that is a UnityEngine.Object.
 */
using UnityEngine;

public abstract class DataBase<T, U> where U : Object
{
	public abstract T Create (U container);
}
