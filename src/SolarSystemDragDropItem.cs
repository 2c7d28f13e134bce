using UnityEngine;


/// <summary>
/// SolarSystemDragDropItem es el script que controla los elementos que se sueltan sobre las superficies de comparacion
/// </summary>
public class SolarSystemDragDropItem : UIDragDropItem
{
	public string KeyDragItem = string.Empty;

	protected override void OnDragDropRelease(GameObject surface)
	{
		GetComponent<UIAnchor> ().enabled = true;
		if (surface != null) {
			if (surface.name == "surfaceLeft"){
				PlanetsComparatorActivity.instance.ManageCompareLeft(KeyDragItem);
			}else if (surface.name == "surfaceRigth"){
				PlanetsComparatorActivity.instance.ManageCompareRight(KeyDragItem);

			}
		}
		base.OnDragDropRelease (surface);
	}

	protected override void OnDragDropStart()
	{
		base.OnDragDropStart ();

		GetComponent<UIAnchor> ().enabled = false;

	}
}
