using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LineAnimation : MonoBehaviour
{
    public LineRenderer line;
    public GameObject start_point;
    public GameObject end_point;
    private float count;
    private float how_long;
    public float duration;

    private void Start() {
        line.SetPosition(0, start_point.transform.position);
        line.SetWidth(0.1f, 0.1f);
        how_long = Vector3.Distance(start_point.transform.position, end_point.transform.position);
    }

    private void Update(){
        if (count < 1f){
            // count is the Lerp fraction: it grows by 0.1 / duration per frame, not per second, and
            // the tip reaches end_point at count 1, whatever the line's length.
            count += 0.1f / duration;
            float x = Mathf.Lerp(0f, how_long, count);
            Vector3 pointA = start_point.transform.position;
            Vector3 pointB = end_point.transform.position;
            // Both endpoints are reread each frame, so the tip follows moving points.
            Vector3 pointAlongLine = x * Vector3.Normalize(pointB - pointA) + pointA;
            line.SetPosition(1, pointAlongLine);
        }
    }
}
