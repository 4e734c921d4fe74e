// Stand-in for the FingerGestures swipe recognizer: the host raises a swipe in a direction.
using System;
using UnityEngine;

public class SwipeGesture
{
	public FingerGestures.SwipeDirection Direction;
}

public class SwipeRecognizer : MonoBehaviour
{
	public event Action<SwipeGesture> OnGesture;

	public void RaiseSwipe(FingerGestures.SwipeDirection direction)
	{
		if (OnGesture != null) OnGesture(new SwipeGesture { Direction = direction });
	}
}

public static class FingerGestures
{
	public enum SwipeDirection { Right, Left, Up, Down, UpperLeftDiagonal, UpperRightDiagonal, LowerLeftDiagonal, LowerRightDiagonal }
}
