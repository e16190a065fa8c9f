// Stand-in for the FingerGestures touch-gesture plug-in: the three gesture events the scripts
// subscribe to, and Raise methods through which the host delivers the player's touches.
using UnityEngine;

public static class FingerGestures
{
	public delegate void FingerUpHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void DragMoveHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void PinchMoveHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);

	public static event FingerUpHandler OnFingerUp;
	public static event DragMoveHandler OnDragMove;
	public static event PinchMoveHandler OnPinchMove;

	public static void RaiseFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) { if (OnFingerUp != null) OnFingerUp(fingerIndex, fingerPos, timeHeldDown); }
	public static void RaiseDragMove(Vector2 fingerPos, Vector2 delta) { if (OnDragMove != null) OnDragMove(fingerPos, delta); }
	public static void RaisePinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta) { if (OnPinchMove != null) OnPinchMove(fingerPos1, fingerPos2, delta); }
}
