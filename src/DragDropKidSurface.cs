using UnityEngine;


/// <summary>
/// DragDropKid es el script que controla los elementos que el usuario tiene que arrastrar dentro de las superficies de comparacion de planetas
/// </summary>
public class DragDropKidSurface : UIDragDropItem
{

	/// <summary>
	/// Aplica el drag drop, relacionandolo con el controlador de la actividad
	/// </summary>
	public void StartDrag()
	{
		GetComponent<UIAnchor>().enabled = false;
		base.StartDragging();
		PlanetsComparatorActivity.instance.StartDragItem();
	}


	protected override void OnDragDropStart()
	{
		GetComponent<UIAnchor>().enabled = false;
		base.OnDragDropStart();
	}

	/// <summary>
	/// Cuando suelta el elemento se lo mostramos al controlador de la actividad
	/// </summary>
	/// <param name="surface">GameObject a la que se pasa el elemento</param>
	protected override void OnDragDropRelease(GameObject surface)
	{
		base.OnDragDropRelease(surface);
		PlanetsComparatorActivity.instance.ReleaseDragCompareSurface(surface);
	}

}
