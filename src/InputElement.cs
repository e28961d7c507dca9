/*
 * Component that turns pointer or touch callbacks into a single inputAction event tagged with
 * down, up, move, out or cancelled, forwarding only while the component is enabled. It can also
 * size its BoxCollider to the bounds QuadData reports for its transform.
 */
using UnityEngine;

public class InputElement : MonoBehaviour
{
    public enum InputAction
    {
        UP, DOWN, MOVE, OUT, CANCELLED
    }

    public delegate void OnInputAction(InputElement element, InputAction action, IInput input);
    public event OnInputAction inputAction;

    public bool removeOnOut = true;

    private bool isAlive = true;

    private void OnEnable()
    {
        isAlive = true;
    }

    private void OnDisable()
    {
        isAlive = false;
    }

    /// <summary>
    /// Dropping all subscribers on destroy keeps the event from holding references to listeners
    /// after the object is gone.
    /// </summary>
    protected virtual void OnDestroy()
    {
        inputAction = null;
    }

    public virtual void OnNewInput(IInput input)
    {
        SendAction(InputAction.DOWN, input);
    }

    public virtual void OnCancelInput(IInput input)
    {
        SendAction(InputAction.CANCELLED, input);
    }

    public virtual void OnInputUp(IInput input)
    {
        SendAction(InputAction.UP, input);
    }

    public virtual void OnInputMoveOut(IInput input)
    {
        SendAction(InputAction.OUT, input);
    }

    public virtual void OnInputMove(IInput input)
    {
        SendAction(InputAction.MOVE, input);
    }

    private void SendAction(InputAction action, IInput input)
    {
        // Callbacks arriving while disabled are dropped, not queued.
        if (!isAlive)
        {
            return;
        }

        if (inputAction != null)
        {
            inputAction(this, action, input);
        }
    }

    [ContextMenu("Match Box Collider Size")]
    public void MatchBoxCollider()
    {
        MatchBoxCollider(0);
    }

    public void MatchBoxCollider(float padding)
    {
        BoxCollider col = gameObject.GetComponent<BoxCollider>();
        if (col == null)
        {
            return;
        }

        Vector3 center;
        Vector3 size;
        QuadData.Bounds(this.transform, out size, out center, padding);

        // Any infinite extent becomes 0 so the collider never receives an infinite size; the
        // center is used as given.
        size = new Vector3(
            float.IsInfinity(size.x) ? 0 : size.x,
            float.IsInfinity(size.y) ? 0 : size.y,
            float.IsInfinity(size.z) ? 0 : size.z
        );

        col.size = size;
        col.center = center;
    }
}
