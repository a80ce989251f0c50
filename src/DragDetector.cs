using UnityEngine;

/// <summary>
/// Turns the main camera around the board's vertical axis while the mouse is dragged at least
/// minDragDistance pixels; a huge distance switches rotation off.
/// </summary>
public class DragDetector : MonoBehaviour
{
    /// <summary>
    /// Degrees turned per pixel of horizontal drag.
    /// </summary>
    private const float DegreesPerPixel = 0.25f;

    public float minDragDistance = 40;

    private Vector3 _pressPosition;
    private Vector3 _lastPosition;
    private bool _isDragging;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _pressPosition = Input.mousePosition;
            _lastPosition = _pressPosition;
            _isDragging = false;
        }

        if (!Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
            return;

        if (!_isDragging && (Input.mousePosition - _pressPosition).magnitude >= minDragDistance)
            _isDragging = true;

        var camera = Camera.main;
        if (_isDragging && camera != null)
        {
            camera.transform.RotateAround(Vector3.zero, Vector3.up, (Input.mousePosition.x - _lastPosition.x) * DegreesPerPixel);
        }
        _lastPosition = Input.mousePosition;
    }
}
