/*
 * Moves its object to a point with iTween at a constant speed and, if IsRotate is set, spins it to
 * a random Z angle on the way. It reports the start through OnFallDownObjectStart. On arrival it
 * runs one completion handler, or destroys the object if none is set.
 */
using UnityEngine;

public class FallDownObject : MonoBehaviour
{
    private bool isRotate = true;
    public bool IsRotate
    {
        get
        {
            return isRotate;
        }
        set
        {
            isRotate = value;
        }
    }

    private float speed = 750f;
    public float Speed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
        }
    }

    private iTween.EaseType moveEaseType = iTween.EaseType.linear;
    public iTween.EaseType MoveEaseType
    {
        get
        {
            return moveEaseType;
        }
        set
        {
            moveEaseType = value;
        }
    }

    public delegate void actionFallDownObject();
    public actionFallDownObject OnFallDownObjectStart;
    public actionFallDownObject OnFallDownObjectComplete;

    private void OnFallDownStart()
    {
        if (OnFallDownObjectStart != null)
        {
            OnFallDownObjectStart();
        }
    }

    /// <summary>
    /// Only one branch runs. The parameterless handler wins, the handler that receives this object
    /// runs only if that one is null, and the object is destroyed only if both are null.
    /// </summary>
    private void OnFallDownComplete()
    {
        if (OnFallDownObjectComplete != null)
        {
            OnFallDownObjectComplete();
        }
        else if (OnFallDownObjectWithParam != null)
        {
            OnFallDownObjectWithParam(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public delegate void actionFallDownObjectWithParam(FallDownObject self);
    public actionFallDownObjectWithParam OnFallDownObjectWithParam;

    public void FallDown(Vector2 size)
    {
        // Keeps X and Z and drops below the bottom edge of the camera view by the larger side of
        // size, so the object fully leaves the view; e.g. camera Y 0, view height 10 and size (2,
        // 3) give a target Y of 0 - 5 - 3 = -8.
        FallDown(new Vector3(transform.position.x, Camera.main.transform.position.y - UsefulFeatures.CameraSize.y / 2 - (size.x > size.y ? size.x : size.y), transform.position.z));
    }
    public void FallDown(Vector3 fallingPos)
    {
        // Time is distance over speed, e.g. 1500 units at the default 750 takes 2 s.
        float timeAnim = Vector3.Distance(transform.position, fallingPos) / speed;
        iTween.MoveTo(gameObject, iTween.Hash("time", timeAnim, "x", fallingPos.x, "y", fallingPos.y, "easetype", moveEaseType, "onstart", "OnFallDownStart", "oncomplete", "OnFallDownComplete"));
        if (isRotate)
        {
            // Integer Range with an exclusive maximum gives a whole angle from -180 to 179.
            float angle = UnityEngine.Random.Range(-180, 180);
            // Rotation ends 0.1 s before the move so the spin settles before the completion
            // callback.
            iTween.RotateTo(gameObject, iTween.Hash("time", timeAnim - 0.1f, "z", angle, "easetype", iTween.EaseType.linear));
        }
    }
}
