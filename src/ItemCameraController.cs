/*
 * Places this object, in local space, at the point stored for an item id minus a fixed offset.
 */
using UnityEngine;

public class ItemCameraController : MonoBehaviour
{
	[SerializeField] private Vector3[] itemsPoints;
	[SerializeField] private Vector3 offset = new Vector3(0, 0, 3.3f);

	public void LookAtItem(int id)
	{
		// ShopManager passes the viewed item index, so itemsPoints needs one point per shop item.
		transform.localPosition = itemsPoints[id] - offset;
	}
}
