/*
 * Horizontal paged scroller. The swipe callbacks move scrollRoot along x with the finger. On
 * release it picks a page, either the neighbour in the fling direction for a fast swipe or the
 * page nearest the centre. Update then eases toward that page until within 0.001. Page i is
 * centred when scrollPosition equals minus its local x, and calls must come in Began, Moved, Ended
 * order.
 */
using UnityEngine;

public enum SwipeChange
{
	Begin,
	Move,
	End,
}

public class SwipeArea : MonoBehaviour
{
	public float maxScrollPosition;
	
	public Transform scrollRoot;
	
	public Transform[] swipes;	
	
	public float swipeMovementFactor = 0.07f;
		
	Vector3 startWorldPosition;
	Vector2 startTouchPosition;
	float startScrollPosition;
	float scrollPosition;			// as local x-position relative to scrollRoot
	float velocity;

	Vector2 startMovePosition;
	/// <summary>
	/// A value of -1 means no move since the last begin. While a move is under way, IsSwiping is
	/// true and Update's easing pauses.
	/// </summary>
	float moveFirstStartedAt = -1;
	
	bool adjusting = false;
	int selectedButtonIndex;

	void Awake()
	{
		startWorldPosition = scrollRoot.localPosition;
		// Uses the page positions at Awake. An empty swipes array gives -1, which keeps Update
		// from doing anything.
		selectedButtonIndex = FindSwipeIndexClosestToCenter();
	}
	
	bool IsSwiping { get { return moveFirstStartedAt > 0; } }

	public void OnSwipeBegan(Vector2 position)
	{
		startTouchPosition = position;
		startScrollPosition = scrollPosition;
		
		moveFirstStartedAt = -1;
	}
	
	public void OnSwipeMoved(Vector2 vector)
	{
		if (moveFirstStartedAt < 0)
		{
			moveFirstStartedAt = Time.time;
			startMovePosition = vector;
		}
		
		float movementX = vector.x - startTouchPosition.x;
		// For example, a 100-pixel drag times 0.07 moves the content 7 units.
		float pixelMovementX = movementX * swipeMovementFactor;
		
		// The position is set from the value at Began, not added to the current one, so the
		// content tracks the finger without drift.
		SetScrollPosition(startScrollPosition + pixelMovementX);
	}
	
	public void OnSwipeEnded(Vector2 vector)
	{
		adjusting = true;
		float timeElapsedBetweenMoveBeginAndEnd = -1;
		
		// was it just one single instant of a swipe?
		if (moveFirstStartedAt > 0)
		{
			timeElapsedBetweenMoveBeginAndEnd = Time.time - moveFirstStartedAt;
		}
		
		moveFirstStartedAt = -1;
		
		if (timeElapsedBetweenMoveBeginAndEnd > 0 && selectedButtonIndex >= 0)
		{
			// Speed is measured in pixels per second from the first Moved point, not from the
			// Began touch.
			float speedX = (vector.x - startMovePosition.x) / timeElapsedBetweenMoveBeginAndEnd;
		
			// Above 600 pixels per second counts as a fling. A 300-pixel rightward swipe over 0.25
			// s gives 1200, which selects the previous index, clamped to the first and last pages.
			if (Mathf.Abs(speedX) > 600)
			{
				int newIndex = selectedButtonIndex - (int)Mathf.Sign(speedX);
			
				selectedButtonIndex = Mathf.Clamp(newIndex, 0, NumberOfButtons - 1);
				return;
			}
		}
		
		// Without a fling, the page is chosen from where the content was dragged to.
		selectedButtonIndex = FindSwipeIndexClosestToCenter();
	}
		
	void SetScrollPosition(float position)
	{
		scrollPosition = position;
		scrollRoot.localPosition = new Vector3(startWorldPosition.x + position, startWorldPosition.y, startWorldPosition.z);
	}
	
	public void SelectPage(int page)
	{
		// scroll position is same as x position mirrored
		selectedButtonIndex = page;
		Transform pos = GetSwipePositionFromIndex(selectedButtonIndex);
		// Jumps straight to the page with no easing; page must be a valid index into swipes.
		SetScrollPosition(-pos.transform.localPosition.x);
	}
	
	// Private helper methods
		
	int NumberOfButtons { get { return swipes.Length; } }
	
	Transform GetSwipePositionFromIndex(int i)
	{		
		return swipes[i];
	}
		
	int FindSwipeIndexClosestToCenter()
	{
		int indexClosestToCenter = -1;
		float positionClosestToCenter = 0;

		for (int i = 0; i < NumberOfButtons; i++)
		{
			Transform pos = GetSwipePositionFromIndex(i);
			// This is the page's x offset from scrollRoot's parent origin. The smallest absolute
			// value wins, and the first page wins ties.
			float normalizedX = pos.transform.localPosition.x + scrollRoot.localPosition.x;
			
			if (indexClosestToCenter == -1 || Mathf.Abs(normalizedX) < Mathf.Abs(positionClosestToCenter))
			{
				indexClosestToCenter = i;
				positionClosestToCenter = normalizedX;
			}
		}
		
		return indexClosestToCenter;
	}
	
	void Update()
	{
		if (selectedButtonIndex == -1 || !adjusting || IsSwiping) return;
		
		Transform finalPosition = GetSwipePositionFromIndex(selectedButtonIndex);
		float distance = -finalPosition.transform.localPosition.x - scrollPosition;

		// Each frame closes 6 × deltaTime of the remaining gap, about 10% at 60 fps, so the
		// approach slows as it nears the page.
		float newScrollPosition = scrollPosition + distance * Time.deltaTime * 6;
		SetScrollPosition(newScrollPosition);
		
		// Easing stops within 0.001 of the target rather than snapping exactly onto it.
		if (Mathf.Abs(distance) < 0.001)
			adjusting = false;
	}
}
