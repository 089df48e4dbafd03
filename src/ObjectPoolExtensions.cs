/*
 * Gives every ObjectPool static operation an extension-method form, so calls can be written as
 * prefab.spawn(...) or obj.recycle() instead of going through ObjectPool. The methods hold no
 * state and do no work of their own. Each passes its receiver straight to the matching ObjectPool
 * method and fills any omitted argument with a fixed default. Component overloads keep the
 * caller's type T, while GameObject overloads work on the raw object. All pool behaviour,
 * including what happens when no pool exists for a prefab, comes from ObjectPool alone.
 */
using UnityEngine;
using System.Collections.Generic;

// Direct extension method equivalent of ObjectPool's static methods.
// Everything in ObjectPool should work exactly the same as below;
// however the functionality may now also be accessed via extension methods for convenience.
public static class ObjectPoolExtensions
{
	#region Pool Creation / Initialization functions
	/// <summary>
	/// Forwards an initial pool size of 0 to the two-argument ObjectPool.create_pool, so this and
	/// the sized overload below reach the same call.
	/// </summary>
	public static void create_pool<T>( this T prefab ) where T : Component
	{
		ObjectPool.create_pool<T>( prefab, 0 );
	}

	public static void create_pool<T>( this T prefab, int initialPoolSize ) where T : Component
	{
		ObjectPool.create_pool<T>( prefab, initialPoolSize );
	}

	public static void create_pool( this GameObject prefab )
	{
		ObjectPool.create_pool( prefab, 0 );
	}

	public static void create_pool( this GameObject prefab, int initialPoolSize )
	{
		ObjectPool.create_pool( prefab, initialPoolSize );
	}
	#endregion


	#region Spawn functions
	/// <summary>
	/// All spawn overloads reduce to one four-argument call with defaults filled in: no parent
	/// becomes a null Transform, no position becomes Vector3.zero and no rotation becomes
	/// Quaternion.identity, so spawn(prefab, pos) ends up as spawn(prefab, null, pos, identity).
	/// </summary>
	public static T spawn<T>( this T prefab, Transform parent, Vector3 position, Quaternion rotation ) where T : Component
	{
		return ObjectPool.spawn<T>( prefab, parent, position, rotation );
	}

	public static T spawn<T>( this T prefab, Vector3 position, Quaternion rotation ) where T : Component
	{
		// The null is cast to Transform so the call resolves to the parent-taking ObjectPool
		// overload instead of being ambiguous.
		return ObjectPool.spawn<T>( prefab, (Transform)null, position, rotation );
	}

	public static T spawn<T>( this T prefab, Transform parent, Vector3 position ) where T : Component
	{
		return ObjectPool.spawn<T>( prefab, parent, position, Quaternion.identity );
	}

	public static T spawn<T>( this T prefab, Vector3 position ) where T : Component
	{
		return ObjectPool.spawn<T>( prefab, (Transform)null, position, Quaternion.identity );
	}

	public static T spawn<T>( this T prefab, Transform parent ) where T : Component
	{
		return ObjectPool.spawn<T>( prefab, parent, Vector3.zero, Quaternion.identity );
	}

	public static T spawn<T>( this T prefab ) where T : Component
	{
		return ObjectPool.spawn<T>( prefab, (Transform)null, Vector3.zero, Quaternion.identity );
	}


	/// <summary>
	/// Mirrors the generic spawn set for plain GameObjects and returns the GameObject rather than a
	/// component.
	/// </summary>
	public static GameObject spawn( this GameObject prefab, Transform parent, Vector3 position, Quaternion rotation )
	{
		return ObjectPool.spawn( prefab, parent, position, rotation );
	}

	public static GameObject spawn( this GameObject prefab, Vector3 position, Quaternion rotation )
	{
		return ObjectPool.spawn( prefab, (Transform)null, position, rotation );
	}

	public static GameObject spawn( this GameObject prefab, Transform parent, Vector3 position )
	{
		return ObjectPool.spawn( prefab, parent, position, Quaternion.identity );
	}

	public static GameObject spawn( this GameObject prefab, Vector3 position )
	{
		return ObjectPool.spawn( prefab, (Transform)null, position, Quaternion.identity );
	}

	public static GameObject spawn( this GameObject prefab, Transform parent )
	{
		return ObjectPool.spawn( prefab, parent, Vector3.zero, Quaternion.identity );
	}

	public static GameObject spawn( this GameObject prefab )
	{
		return ObjectPool.spawn( prefab, (Transform)null, Vector3.zero, Quaternion.identity );
	}

	#endregion


	#region Recycle / Destroy functions
	/// <summary>
	/// recycle works on the object it is called on, while recycle_all, the count functions and the
	/// get functions are called on the prefab passed as receiver.
	/// </summary>
	public static void recycle<T>( this T obj ) where T : Component
	{
		ObjectPool.recycle<T>( obj );
	}

	public static void recycle( this GameObject obj )
	{
		ObjectPool.recycle( obj );
	}

	public static void recycle_all<T>( this T prefab ) where T : Component
	{
		ObjectPool.recycle_all<T>( prefab );
	}

	public static void recycle_all( this GameObject prefab )
	{
		ObjectPool.recycle_all( prefab );
	}
	
	public static int count_pooled<T>( this T prefab ) where T : Component
	{
		return ObjectPool.count_pooled<T>( prefab );
	}
	
	public static int count_pooled( this GameObject prefab )
	{
		return ObjectPool.count_pooled( prefab );
	}
	
	public static int count_spawned<T>( this T prefab ) where T : Component
	{
		return ObjectPool.count_spawned<T>( prefab );
	}

	public static int count_spawned( this GameObject prefab )
	{
		return ObjectPool.count_spawned( prefab );
	}
	
	/// <summary>
	/// appendList is passed through unchanged here; the shorter overloads pass false, and the
	/// receiver-only one passes a null cast to List&lt;GameObject&gt; so the right ObjectPool
	/// overload is chosen.
	/// </summary>
	public static List<GameObject> get_spawned( this GameObject prefab, List<GameObject> list, bool appendList )
	{
		return ObjectPool.get_spawned( prefab, list, appendList );
	}
	
	public static List<GameObject> get_spawned( this GameObject prefab, List<GameObject> list )
	{
		return ObjectPool.get_spawned( prefab, list, false );
	}

	public static List<GameObject> get_spawned( this GameObject prefab )
	{
		return ObjectPool.get_spawned( prefab, (List<GameObject>)null, false );
	}

	public static List<T> get_spawned<T>( this T prefab, List<T> list, bool appendList ) where T : Component
	{
		return ObjectPool.get_spawned<T>( prefab, list, appendList );
	}
	
	public static List<T> get_spawned<T>( this T prefab, List<T> list ) where T : Component
	{
		return ObjectPool.get_spawned<T>( prefab, list, false );
	}

	public static List<T> get_spawned<T>( this T prefab ) where T : Component
	{
		return ObjectPool.get_spawned<T>( prefab, (List<T>)null, false );
	}


	/// <summary>
	/// Uses the same defaulting as get_spawned: false for appendList, and a typed null when no list
	/// is given.
	/// </summary>
	public static List<GameObject> get_pooled( this GameObject prefab, List<GameObject> list, bool appendList )
	{
		return ObjectPool.get_pooled( prefab, list, appendList );
	}

	public static List<GameObject> get_pooled( this GameObject prefab, List<GameObject> list )
	{
		return ObjectPool.get_pooled( prefab, list, false );
	}

	public static List<GameObject> get_pooled( this GameObject prefab )
	{
		return ObjectPool.get_pooled( prefab, (List<GameObject>)null, false );
	}

	public static List<T> get_pooled<T>( this T prefab, List<T> list, bool appendList ) where T : Component
	{
		return ObjectPool.get_pooled<T>( prefab, list, appendList );
	}

	public static List<T> get_pooled<T>( this T prefab, List<T> list ) where T : Component
	{
		return ObjectPool.get_pooled<T>( prefab, list, false );
	}

	public static List<T> get_pooled<T>( this T prefab ) where T : Component
	{
		return ObjectPool.get_pooled<T>( prefab, (List<T>)null, false );
	}


	public static void destroy_pooled( this GameObject prefab )
	{
		ObjectPool.destroy_pooled( prefab );
	}

	/// <summary>
	/// Unlike the other generic members, the destroy variants unwrap the component with .gameObject
	/// and call the GameObject overload of ObjectPool.
	/// </summary>
	public static void destroy_pooled<T>( this T prefab ) where T : Component
	{
		ObjectPool.destroy_pooled( prefab.gameObject );
	}
	
	public static void destroy_all( this GameObject prefab )
	{
		ObjectPool.destroy_all( prefab );
	}
	
	public static void destroy_all<T>( this T prefab ) where T : Component
	{
		ObjectPool.destroy_all( prefab.gameObject );
	}
	#endregion
}
