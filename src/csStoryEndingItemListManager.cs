/*
 * Lays out up to two ending items and tracks which one is selected. Init copies the caller's flags
 * and counts the true ones. Start then wires each item, positions the shown ones and gives each
 * true flag's ending kind to the next item in order, so Init must come first.
 */
using UnityEngine;

public class csStoryEndingItemListManager : MonoBehaviour {

    [SerializeField]
    private csStoryEndingListItem[] objEndingItems;

    private byte _item_count                    = 0;

    private bool[] _flags = new bool[3];

    private int _selected_position        = 0;
    public int SelectedPosition { get { return _selected_position; } }

    private csGameManager _gm;

    void Awake() {
        
    }

    // Use this for initialization
    void Start() {
        int index = 0;
        foreach (csStoryEndingListItem item in objEndingItems)
        {
            item.SetSelect(false);
            item.SetGameManager(_gm);
            item.SetPosition(index);

            item.evSelect += OnItemSelect;

            index++;
        }

        // One item is centered at x 0, and two sit at x -90 and 90. Any other count, such as zero
        // or three, only logs an error and keeps the prefab layout.
        if (_item_count == 1) {
            objEndingItems[0].gameObject.SetActive(true);
            objEndingItems[1].gameObject.SetActive(false);

            objEndingItems[0].gameObject.transform.localPosition = new Vector3( 0, objEndingItems[0].gameObject.transform.localPosition.y, -5f);
        }
        else if (_item_count == 2) {
            objEndingItems[0].gameObject.SetActive(true);
            objEndingItems[1].gameObject.SetActive(true);

            objEndingItems[0].gameObject.transform.localPosition = new Vector3(-90, objEndingItems[0].gameObject.transform.localPosition.y, -5f);
            objEndingItems[1].gameObject.transform.localPosition = new Vector3(90, objEndingItems[1].gameObject.transform.localPosition.y, -5f);
        }
        else {
            Debug.LogError("_item_count is wrong");
        }

        // i walks the items and j walks the flag slots. For example, flags {false, true, true}
        // give item 0 kind 2 and item 1 kind 3.
        int i = 0;
        int j = 0;
        foreach (bool flag in _flags) {
            if (flag && i < _item_count) {
                Debug.Log((csChangeWork.Work_Type)(j + 1));
                objEndingItems[i].SetItemType((csChangeWork.Work_Type)(j + 1));
                i++;
            }
            j++;
        }
        // The first item starts selected, which matches the initial _selected_position of 0.
        objEndingItems[0].SetSelect(true);
    }

    public void Init(csGameManager gm, bool[] flags) {
        _gm          = gm;

        _item_count = 0;
        for( int i = 0 ; i < flags.Length ; i++ ) {
            // Entries past the third are ignored, so a longer array cannot raise the count above
            // three.
            if( i < _flags.Length ) {
                _flags[i] = flags[i];
                MyDebug.Log(flags[i]);
                if (flags[i]) {
                    _item_count++;
                }
            }
        }

        MyDebug.Log(_item_count);
    }


    private void OnItemSelect(int position)
    {
        // Clicking the already selected item does nothing. Otherwise every item is cleared before
        // the clicked one is marked.
        if (_selected_position == position){
            return;
        }

        _selected_position = position;

        foreach (csStoryEndingListItem item in objEndingItems)
        {
            item.SetSelect(false);
        }

        objEndingItems[position].SetSelect(true);
    }

    public csStoryEndingListItem[] GetEndingItems() {
        return objEndingItems;
    }
}
