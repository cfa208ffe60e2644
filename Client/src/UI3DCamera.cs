/*
 * Shows 3D models over UI rectangles. AddObject instantiates a prefab under the placeholder, sizes
 * and places it from a RectTransform, and tracks it so Update can spin it around Y. Clear3DObjects
 * empties both the list and the placeholder.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI3DCamera : MonoBehaviour {
	public GameObject createdObjectsPlaceholder;
	public Camera ui3DCamera;
	public int ui3dObjectRotationSpeed = 6;

	List<GameObject> ui3DObjects = new List<GameObject>();

	void Awake(){
		Clear3DObjects ();
	}

	void Update () {
		foreach (var item in ui3DObjects) {
			// Multiplying by deltaTime makes the spin ui3dObjectRotationSpeed degrees per second,
			// whatever the frame rate.
			item.transform.Rotate (new Vector3 (0, Time.deltaTime * ui3dObjectRotationSpeed, 0));
		}
	}

	public void Clear3DObjects(){
		ui3DObjects.Clear ();
		createdObjectsPlaceholder.DeleteChildrenOnly ();
	}

	public GameObject AddObject(GameObject ui3DObjPrefab, RectTransform place){
		var placeRect = RectTransformToScreenSpace(place);
		var ui3DObj = createdObjectsPlaceholder.AddChild (ui3DObjPrefab);
		ui3DObjects.Add (ui3DObj);
		var minWidth = Mathf.Min (placeRect.height, placeRect.width);
		// The shorter side divided by 1.4 sets the scale: a 140×200 rect gives scale 100, and the
		// line below moves the model half that, 50 units, down the z axis.
		ui3DObj.transform.localScale = Vector3.one * minWidth / 1.4f;

		ui3DObj.transform.Rotate (new Vector3 (-30, 0, 0));
		ui3DObj.transform.position = new Vector3 (place.transform.position.x, place.transform.position.y, place.transform.position.z - minWidth / 1.4f / 2);
		return ui3DObj;
	}

	public static Rect RectTransformToScreenSpace(RectTransform transform)
	{
		// Multiplies the rect size by lossyScale and centers the Rect on transform.position.
		Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
		return new Rect((Vector2)transform.position - (size * 0.5f), size);
	}
}
