/*
 * Lists the rooms returned by GetMyRoomsAsync as MyRoomStrip rows. While the panel is open it
 * listens for additions, changes and removals under the Rooms node and reloads on each one;
 * closing the panel detaches those handlers. Each reload clears the old strips, sorts the fetched
 * dictionaries by the stored sort method, drops rooms outside the category filter and creates one
 * strip per remaining room.
 */
using System;
using System.Collections.Generic;
using Firebase.Database;
using Firebase.Extensions;
using ArabicSupport;
using System.Linq;
using UnityEngine;

public class MyRoomsPanel : UiPanel, ISortable, ICategorizable
{
    [SerializeField] private Transform roomsArea;

    [SerializeField] private GameObject roomStripPrefab;

    [SerializeField] private GameObject loadingPanel;

    private List<GameObject> rooms = new List<GameObject>();

    private List<Dictionary<string, object>> results;

    private SortMethod currentSortMethod;

    private List<int> categoriesFilter = new List<int>();

    public override void AfterOpen()
    {
        DatabaseReference dbRef = FirebaseDatabase.DefaultInstance.GetReference("Rooms");

        // Firebase raises ChildAdded once for each existing child when a handler is attached, so
        // opening the panel can trigger several reloads by itself.
        dbRef.ChildAdded += ChildUpdated;
        dbRef.ChildChanged += ChildUpdated;
        dbRef.ChildRemoved += ChildUpdated;

        // The explicit load runs only when no strips exist yet; otherwise the current strips stay
        // until an event reloads them.
        if (roomsArea.childCount == 0)
        {
            loadingPanel.SetActive(true);
            GetListOfRooms();
        }
    }

    /// <summary>
    /// Any addition, change or removal under the Rooms node reloads the whole list, not just the affected
    /// room.
    /// </summary>
    private void ChildUpdated(object sender, ChildChangedEventArgs args)
    {
        loadingPanel.SetActive(true);
        GetListOfRooms();
    }

    public override void AfterClose()
    {
        DatabaseReference dbRef = FirebaseDatabase.DefaultInstance.GetReference("Rooms");
        dbRef.ChildAdded -= ChildUpdated;
        dbRef.ChildChanged -= ChildUpdated;
        dbRef.ChildRemoved -= ChildUpdated;
    }

    public void SetSortMethod(SortMethod sortMethod) {
        // The method is only stored; the list is not re-sorted until the next GetListOfRooms.
        currentSortMethod = sortMethod;
    }

    private void ClearListOfRooms()
    {
        foreach (var room in rooms)
        {
            Destroy(room);
        }
        rooms = new List<GameObject>();
        // This is cleared so that the next build picks the new first strip's edit button.
        firstSelectedUiElement = null;
    }
    public void SetRoomStatus(Dictionary<string, object> room)
    {
        loadingPanel.SetActive(true);
        // The continuation runs on completion whether the edit succeeded or failed, so the loading
        // panel closes in either case.
        DatabaseManager.Instance.EditRoom(room).ContinueWithOnMainThread(task => {
            loadingPanel.SetActive(false);
        });
    }
    public void GetListOfRooms()
    {
        DatabaseManager.Instance.GetMyRoomsAsync((List<Dictionary<string,object>> roomsList)=>{
            loadingPanel.SetActive(false);
            ClearListOfRooms();
            results = roomsList;
            // Sorting comes before filtering; filtering only removes entries, so the sorted order
            // survives.
            Sort();
            ApplyCategoriesFilter();
            foreach (var result in results)
            {
                var roomStripGameObject = Instantiate(roomStripPrefab, roomsArea);
                rooms.Add(roomStripGameObject);

                var roomStrip = roomStripGameObject.GetComponent<MyRoomStrip>();
                roomStrip.UpdateRoom(result);
                // The first strip's edit button becomes the default selection.
                if(firstSelectedUiElement == null) {
                    firstSelectedUiElement = roomStrip.EditButton;
                }
            }
            loadingPanel.SetActive(false);
        });
    }

    private void ApplyCategoriesFilter() {
        // An empty filter keeps every room.
        if(categoriesFilter.Count == 0) {
            return;
        }
        // The loop walks backwards so that a removal never shifts entries still to be checked.
        // Each category must be a numeric string or int.Parse throws. For example, with filter {2,
        // 5}, a room with "3" is removed and one with "5" is kept.
        for (int i = results.Count-1; i > -1; i--)
        {
            var resultCategory = int.Parse((string)results[i]["category"]);
            if(!categoriesFilter.Any(category => category == resultCategory)) {
                results.Remove(results[i]);
            }
        }
    }

    public void AddCategoriesFilter(int category) {
        // A duplicate category is ignored without a reload.
        if(!categoriesFilter.Contains(category)) {
            categoriesFilter.Add(category);
            GetListOfRooms();
        }
    }

    public void RemoveCategoriesFilter(int category) {
        if(categoriesFilter.Contains(category)) {
            categoriesFilter.Remove(category);
            GetListOfRooms();
        }
    }

    /// <summary>
    /// creationDate must be boxed as long and roomName as string, or the casts throw
    /// InvalidCastException. The descending cases sort ascending and then reverse, and any other
    /// method keeps the fetched order.
    /// </summary>
    private void Sort() {
        switch (currentSortMethod)
        {
            case SortMethod.DATE_ASC:
                results = results.OrderBy(result => ((long)result["creationDate"])).ToList();
                break;
            case SortMethod.DATE_DEC:
                results = results.OrderBy(result => ((long)result["creationDate"])).Reverse().ToList();
                break;
            case SortMethod.NAME_ASC:
                results = results.OrderBy(result => ((string)result["roomName"])).ToList();
                break;
            case SortMethod.NAME_DEC:
                results = results.OrderBy(result => ((string)result["roomName"])).Reverse().ToList();
                break;
            default:
                break;
        }
    }
}
