using UnityEngine;

/// <summary>
/// Boton que sirve para interactuar con la toolbar NGUI. El boton se expande para mostrar sus opciones
/// </summary>
/// <remarks>Para que funcione, asegurate de que el boton bien está metido dentro del panel de toolbar</remarks> 
/// <remarks>Cada boton debe implementar su propio Awake() y Update()</remarks> 
public class ButtonToolbar : UIButton
{

	public GameObject Icon, Text;

	private Color Color_On, Color_Off, Color_Black;

	private UISprite sprite;

	private Color On, Off;

	public bool force_pressed= false;

	//Build-in function
	public GameObject From, To;

	public bool set_force_pressed
	{	
		set
		{	
			if(value)
			{
				setColorOnText();
				base.OnHover(true);
			}
			else
			{	
				setColorOffText();
				base.OnHover(false);
			}
			force_pressed = value;
		}
	}

	protected override void OnHover (bool isOver)
	{	
		if (isEnabled && !force_pressed)
		{			
			base.OnHover(isOver);
			if (isOver)
			{
				show();
				setColorOnText();
			}
			else
			{
				hide();
				setColorOffText();
			}
		}
	}

	protected override void OnPress (bool isPressed)
	{
		if (isEnabled && !force_pressed)
		{
			base.OnPress(isPressed);
			OnHover(isPressed);
		}
	}


	// Use this for initialization
	void Awake () 
	{
		sprite = GetComponent<UISprite>();

		On = sprite.color;
		Off = new Color(sprite.color.r,sprite.color.g,sprite.color.b, 0);

		Color_On = new Color(1,1,1,1);
			if(Icon!=null)
				Color_Off = Icon.GetComponent<UISprite>().color;
			else
				Color_Off = Color_On;
		Color_Black = new Color(0,0,0,1);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void Start()
	{	
		hide();
	}

	public void show()
	{
		sprite.color = On;
	}
	
	public void hide()
	{		
		sprite.color = Off;
	}

	//Function to be called from editor//
	public void refresh(bool activate_colliders=true)
	{	
		if( To && From )
		{
			sprite.width = (int)(To.transform.localPosition.x - From.transform.localPosition.x);
			
			NGUITools.AddWidgetCollider(gameObject);
			if( !activate_colliders) 
			{
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}
		}
		else
		{
			Debug.LogError("Error Fondo Panel Toolbar!!!!");
		}
	}

	public void setColorOnText()
	{
		if(Icon!=null)
			Icon.GetComponent<UISprite>().color = Color_On;
		Text.GetComponent<UILabel>().color = Color_On;
	}

	public void setColorOffText()
	{
		if(Icon!=null)
			Icon.GetComponent<UISprite>().color = Color_Off;
		Text.GetComponent<UILabel>().color = Color_Black;
	}
}
