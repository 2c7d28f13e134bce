using UnityEngine;


/// <summary>
/// DragDropComparatorSurface es el script que controla los elementos drop y los convierte en drag para usarlos
/// </summary>
public class DragDropComparatorSurface : UIDragDropItem
{
	public string NameSurface;
	public DragDropKidSurface DragDropKidItem1;
	public DragDropKidSurface DragDropKidItem2;
	public int Option = 0; // 1 para poner item 1 en la superficie, 2 para poner item 2 en la superficie

	/// <summary>
	/// Raises the drag drop start event.
	/// </summary>
	protected override void OnDragDropStart()
	{
	}

	/// <summary>
	/// Inicia el arrastre en el elemento del cajon
	/// </summary>
	protected override void StartDragging()
	{
		bool canDrag = false;
		if(PlanetsComparatorActivity.instance.IsObjectLeftSide && NameSurface == "surfaceLeft")
		{
			canDrag = true;
			PlanetsComparatorActivity.instance.StartDragCompareSurface("surfaceLeft");
		}
		else 
		if(PlanetsComparatorActivity.instance.IsObjectRigthSide && NameSurface == "surfaceRigth")
		{
			canDrag = true;
			PlanetsComparatorActivity.instance.StartDragCompareSurface("surfaceRigth");
		}


		if(canDrag == true)
		{

			if(Option == 1)
			{
				DragDropKidItem2.gameObject.SetActive (false);
				DragDropKidItem2.GetComponent<BoxCollider>().enabled = false;
				DragDropKidItem1.gameObject.SetActive (true);
				DragDropKidItem1.GetComponent<BoxCollider>().enabled = true;
				DragDropKidItem1.StartDrag ();
			}
			else
			if(Option == 2)
			{
				DragDropKidItem1.gameObject.SetActive (false);
				DragDropKidItem1.GetComponent<BoxCollider>().enabled = false;
				DragDropKidItem2.gameObject.SetActive (true);
				DragDropKidItem2.GetComponent<BoxCollider>().enabled = true;
				DragDropKidItem2.StartDrag ();
			}

		}
	}

	/// <summary>
	/// Raises the drag drop release event.
	/// </summary>
	/// <param name="surface">Surface.</param>
	protected override void OnDragDropRelease(GameObject surface)
	{


	}

}
