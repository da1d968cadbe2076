using UnityEngine;

public class CannonRotate : MonoBehaviour
{
    public GameObject target;
    /// <summary>
    /// Atan2 gives 0 degrees for a target along +x. With -90, a target straight above gives a
    /// rotation of 90 - 90 = 0.
    /// </summary>
    public int rotationOffset = -90;

    // Update is called once per frame
    void Update()
    {
        Vector3 difference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - target.transform.position;

        //normalize the vector3 to a length of just 1
        difference.Normalize();

        //gets the angle in degrees
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;

        //rotate that much in the difference
        transform.rotation = Quaternion.Euler(0f, 0f, rotationZ + rotationOffset);
    }
}
