/*
 * Makes a crowd figure dance until WalkToTarget hands it a path. Update then turns and walks it
 * from point to point, switches to an uphill walk for the last point and deactivates the object on
 * arrival.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour
{
    public string[] danceArray;
    public Transform[] walkPoints;
    public int nowPoint;
    public bool walkToTarget;
    void Start()
    {
        PlayDance();
    }

    void PlayDance()
    {
        // Starts at a random point up to 90% into the clip, so figures do not move in step.
        GetComponent<Animator>().Play("dance",-1,Random.Range(0,0.9F));
    }

    public void WalkToTarget(Transform[] points)
    {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk",0.1F);
        
        // Needs at least two points. A figure on the positive local x side of the last point walks
        // straight to the second-to-last one; otherwise it jumps to the first point's XZ and drops
        // onto whatever the downward ray hits.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0)
        {
            nowPoint = walkPoints.Length - 2;
        }
        else
        {
            transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.up, out hit))
            {
                transform.position = hit.point;  
            }
            
           
        }
    }

    void SetSpeed()
    {
        GetComponent<Animator>().speed = 1;
    }
    void Update()
    {
        if (walkToTarget)
        {
            var oldrotate = transform.rotation;
            // Faces the point only to read its yaw, then restores the old rotation and turns
            // toward that yaw at up to 300 degrees a second, so the figure never tilts.
            transform.forward = walkPoints[nowPoint].position - transform.position;
            var target = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = oldrotate;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(target), 300 * Time.deltaTime);
            transform.Translate(0, 0, 1f * Time.deltaTime);
            if(nowPoint== walkPoints.Length-1)
            {
                transform.Translate(0, 0.5f * Time.deltaTime, 0);
            }
            // Arrival is judged on XZ alone, within 0.3 units, so height differences never block
            // it.
            if (Vector2.Distance(new Vector2(transform.position.x,transform.position.z), new Vector2(walkPoints[nowPoint].position.x,walkPoints[nowPoint].position.z)) < 0.3f)
            {
                nowPoint++;
                if(nowPoint== walkPoints.Length - 1)
                {
                    GetComponent<Animator>().CrossFade("UphillWalk",0.5F);
                }
                if (nowPoint == walkPoints.Length)
                {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }
            }
            
        }
    }
}
