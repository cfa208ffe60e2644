/*
 * Keeps a text object hovering above a target, rising 0.3 units per second from one unit up, and
 * destroys it after two wall-clock seconds or when the target is gone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DamageScript : MonoBehaviour
{
    public Text text;

	private DateTime creationDate;

    public Transform target;
    private float lifeTimeSec = 2f;
    private float speed = 0.3f;
    private float yOffset = 1f;

    void Start()
    {
        creationDate = DateTime.Now;
    }

    // Update is called once per frame
    void Update()
    {
        // target == false also catches destroyed targets, through Unity's object-to-bool
        // conversion.
        if ((DateTime.Now - creationDate).TotalSeconds > lifeTimeSec || target == false)
        {
            Destroy(gameObject);
        }
        else
        {

            yOffset += speed * Time.deltaTime;
            transform.position = new Vector3(target.position.x, target.position.y + yOffset, target.position.z);
        }
    }

}
