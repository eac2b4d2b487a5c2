// Stand-in for the iTween animation library: nothing is animated; MoveTo puts the object at the target at once.
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        target.transform.position = position;
    }
}
