// Plain stand-in for the Forge3D "Sci-Fi Effects" asset's weapon effect controller: keeps the
// members the battle scripts call and plays no effects. Compiled into the client (Client.csproj),
// because SetWeapon takes the client's F3DFXType.
using UnityEngine;

/// <summary>
/// The scene's one weapon effect controller, reached through instance.
/// </summary>
public class F3DFXController : MonoBehaviour
{
	/// <summary>
	/// The controller of the loaded scene, set when it wakes.
	/// </summary>
	public static F3DFXController instance;

	/// <summary>
	/// Points the shots start from.
	/// </summary>
	public Transform[] TurretSocket;

	F3DFXType weapon;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Chooses the effect the next shots use.
	/// </summary>
	public void SetWeapon(F3DFXType type)
	{
		weapon = type;
	}

	/// <summary>
	/// Starts firing the chosen weapon from the sockets; the stand-in shows nothing.
	/// </summary>
	public void Fire()
	{
	}

	/// <summary>
	/// Stops firing; the stand-in shows nothing.
	/// </summary>
	public void Stop()
	{
	}
}
