/*
 * Wires each child toggle to a sort choice. When a toggle turns on, the sortable component gets
 * that toggle's SortingOption method, and the panel named by parentPanel is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SortByMenu : MonoBehaviour
{
	private ISortable Sortable
	{
		get
		{
			// Returns null when the assigned component doesn't implement ISortable.
			if (sortable is ISortable)
				return sortable as ISortable;
			else
				return null;
		}
	}

	[SerializeField]
	private UI_Panels parentPanel;
	[SerializeField]
	private MonoBehaviour sortable;

	private void Awake()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			// Every child must carry a Toggle and a SortingOption, or setup or the handler throws.
			Toggle toggle = transform.GetChild(i).GetComponent<Toggle>();
			toggle.onValueChanged.AddListener((isOn) =>
			{
				if (isOn)
				{
					Sortable.SetSortMethod(toggle.GetComponent<SortingOption>().SortMethod);

					switch (parentPanel)
					{
						case UI_Panels.PublicRoomsPanel:
							UIManager.Instance.GetPanel<PublicRoomsPanel>().ShowBrowse();
							break;
						case UI_Panels.MyRoomsPanel:
							UIManager.Instance.GetPanel<MyRoomsPanel>().GetListOfRooms();
							break;

						case UI_Panels.ArtistsPanel:
							UIManager.Instance.GetPanel<ArtistsPanel>().ShowBrowse();
							break;
					}
				}
			});
		}
	}
}
