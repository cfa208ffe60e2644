// Plain stand-in for the Forge3D asset's object pools: a pool registers itself under its name and
// takes objects out of play by deactivating them. Compiled into the client (Client.csproj).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's pools by name.
/// </summary>
public static class F3DPoolManager
{
	public static Dictionary<string, F3DPool> Pools = new Dictionary<string, F3DPool>();
}

/// <summary>
/// A named pool of scene objects, listed in F3DPoolManager.Pools while it is alive.
/// </summary>
public class F3DPool : MonoBehaviour
{
	/// <summary>
	/// The name the pool is listed under.
	/// </summary>
	public string poolName;

	/// <summary>
	/// Lists the pool at Start rather than Awake, so the code that adds the component can name it
	/// first.
	/// </summary>
	void Start()
	{
		if (poolName != null)
		{
			F3DPoolManager.Pools[poolName] = this;
		}
	}

	void OnDestroy()
	{
		F3DPool listed;
		if (poolName != null && F3DPoolManager.Pools.TryGetValue(poolName, out listed) && listed == this)
		{
			F3DPoolManager.Pools.Remove(poolName);
		}
	}

	/// <summary>
	/// Takes the object out of play by deactivating it.
	/// </summary>
	public void Despawn(Transform obj)
	{
		obj.gameObject.SetActive(false);
	}
}
