using UnityEngine;

/// <summary>
/// Touch control of the cart: a second finger while one is down uses the cart's ability, and so
/// does a touch while the cart is in platform mode, as the d-pad's right button does there.
/// </summary>
public class CartInput : MonoBehaviour
{
	MenuInput menuInput;
	CartControl cartControl;
	
	public void SetInput(MenuInput input)
	{
		DisableInput();
		menuInput = input;
	}
	
	public void AssignCart(CartControl cart)
	{
		cartControl = cart;
	}
	
	public void ReleaseCart()
	{
		cartControl = null;
	}
	
	/// <summary>
	/// Removes the handlers first, so enabling twice does not fire each touch twice.
	/// </summary>
	public void EnableInput()
	{
		DisableInput();
		menuInput.OnTouchExtra += OnTouchExtra;
		menuInput.OnTouchBegan += OnTouchBegan;
	}
	
	public void DisableInput()
	{
		if (menuInput == null)
			return;
		
		menuInput.OnTouchExtra -= OnTouchExtra;
		menuInput.OnTouchBegan -= OnTouchBegan;
	}
	
	void OnTouchExtra()
	{
		UseAbility();
	}
	
	void OnTouchBegan(Vector2 position)
	{
		if (cartControl != null && cartControl.IsInPlatformMode)
			UseAbility();
	}
	
	void UseAbility()
	{
		// With no cart assigned a touch does nothing.
		if (cartControl != null)
			cartControl.UseAbility();
	}
}
