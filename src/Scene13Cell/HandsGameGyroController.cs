/*
 * Moves this object by the device's tilt every frame and keeps its local position inside the
 * rectangle from minPoint to maxPoint.
 */
using UnityEngine;

namespace Scene13Cell
{
    public class HandsGameGyroController : MonoBehaviour
    {
        public Vector2 minPoint;
        public Vector2 maxPoint;

        // Update is called once per frame
        void Update()
        {
            Vector2 mov = new Vector2(Input.acceleration.x, Input.acceleration.y);
            // The raw acceleration is applied once per frame along the local axes. For example, an
            // x reading of 0.2 moves the object 0.2 units each frame until the clamp stops it.
            transform.Translate(new Vector3(mov.x, mov.y,0));
            float x = transform.localPosition.x;
            float y = transform.localPosition.y;

            x = Mathf.Clamp(x, minPoint.x, maxPoint.x);
            y = Mathf.Clamp(y, minPoint.y, maxPoint.y);

            transform.localPosition = new Vector3(x, y, 0);
        }
    }
}
