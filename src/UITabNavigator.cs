using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UITabNavigator : MonoBehaviour 
{
    /// <summary>
    /// Tab moves focus down and Shift+Tab moves it up through UI selectables.
    /// </summary>
    EventSystem	system;

    void Start () 
	{
		system = EventSystem.current; 
    }


    void Update () 
	{
        if( Input.GetKeyDown( KeyCode.Tab ) ) 
		{
            // Nothing happens unless a selectable object already has focus.
            if( system.currentSelectedGameObject != null )if( system.currentSelectedGameObject.GetComponent<Selectable>()!=null ) 
			{
                Selectable next = Input.GetKey( KeyCode.LeftShift ) ||Input.GetKey( KeyCode.RightShift ) ?
                    system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnUp() :
                    system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();

                if( next != null ) 
				{
                    InputField inputfield = next.GetComponent<InputField>();
                    // Clicking an input field places the text caret so typing starts without a
                    // mouse click.
                    if( inputfield != null )
                        inputfield.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret

                    system.SetSelectedGameObject(next.gameObject);
                } 
				else 
				{
                    // When no neighbour exists, focus wraps around: Tab to the first selectable
                    // in Unity's list, Shift+Tab to the last, with the caret as above.
                    next = Input.GetKey( KeyCode.LeftShift ) ||Input.GetKey( KeyCode.RightShift ) ? Selectable.allSelectables[ Selectable.allSelectables.Count - 1 ] : Selectable.allSelectables[ 0 ];
                    if( next.GetComponent<InputField>() != null )
                        next.GetComponent<InputField>().OnPointerClick(new PointerEventData(system));
					system.SetSelectedGameObject(next.gameObject);
                }
            }
        }
    }
}
