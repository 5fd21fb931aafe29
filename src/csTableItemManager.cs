/*
 * Lays out items under an NGUI clipped view as a vertical or horizontal grid, with _widthCount
 * items across each line. On a timer it enables only the items near the visible window.
 * addItemFromPrefab and addItemFromItem place each item after the previous one and record its
 * index. StartUpdate sets the starting edge and schedules repeatActiveClippingOld every
 * _updateDelay seconds. Each tick toggles item children by scroll offset, then sends _addActionFun
 * to _addEventTarget with the next page number once a full page is loaded and the list end is in
 * view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csTableItemManager : MonoBehaviour {

	[SerializeField]
	private GameObject 	_clippedView = default( GameObject );												// 이벤트를 받는 녀석	
	[SerializeField]
	private UIPanel 	_uipanel = default( UIPanel );
	[SerializeField]
	private float 		_updateDelay = 0.2f;																// 몇초마다 한번씩 체크할 것인지
	[SerializeField]
	private int 		_updateOffset = 3;																	// 보이는 것보다 앞뒤로 몇개를 더 추가할 것인지
	[SerializeField]
	private string 		_addActionFun = string.Empty;														// 몇번째를 추가해야하는지 체크하는 함수와 더불어서 이름만. 그러니까 Event 날리는 이름
	[SerializeField]
	private float 		startY = 0.0f;
	[SerializeField]
	private GameObject 	_addEventTarget = default( GameObject );											
	[SerializeField]
	private int 		_listMaxCount = 10;
	// item 이 묶음으로 추가되는 경우에는 widthCount 로 세팅해조야한다.
	[SerializeField]
	private int 		_widthCount = 1;																	// 일렬에 몇개가 오는지 알려주어야 한다.

	// center mode
	[SerializeField]
	private bool 		_isCenterMode = false;																// 센터모드인가
	[SerializeField]
	private eScrollType scrollType = eScrollType.Ver;

	//-------
	private Vector4 	_clipRange = new Vector4();
	private float 		_lastAddPositionX = 0.0f;															// 마지막으로 추가된 위치 X
	private float 		_lastAddPositionY = 0.0f;															// 마지막으로 추가된 위치 Y
	
	/// <summary>
	/// Each item's csTableItemBase.Index equals its position in this list. Awake creates the list,
	/// so after that it is empty rather than null.
	/// </summary>
	private List<GameObject> _itemList = default( List<GameObject>);										// 추가된 item 리스트
	
	private bool 		isUpdating = false;																	// 갱신중인가?
	
	/// <summary>
	/// Holds the size of the most recent item's BoxCollider. It stays zero until an item is added,
	/// which keeps the clipping ticks idle.
	/// </summary>
	private float 		_oneItemWidth = 0.0f;																
	private float 		_oneItemHeight = 0.0f;
	
	/// <summary>
	/// Page size, used both to gate add requests and to compute the requested page number.
	/// </summary>
	public int ListMaxCount { 
		set { _listMaxCount = value; }
	}

	public List<GameObject> List {
		get { return _itemList; }
	}

	public GameObject ClippedView {
		get { return _clippedView; } 
	}

	private void instancesInitialize(){
		_lastAddPositionX = 0.0f;															
		_lastAddPositionY = 0.0f;
		
		_itemList = new List<GameObject>();
	}
	
	// Use this for initialization
	void Awake(){
		instancesInitialize();
	}
	
	
	private enum eScrollType
	{
		 Ver = 0,
		 Hor    
	}
	
	// Use this for initialization
	void Start () {
		// Caches the clip rectangle (x and y centre, z width, w height) for the add and clipping
		// code. StartUpdate refreshes it.
		_clipRange = _uipanel.clipRange;

		// _widthCount is used later as a divisor and as a modulus, so it is clamped to at least 1.
		if ( _widthCount < 1 ) _widthCount = 1;

		if ( scrollType == eScrollType.Hor )
		{

		}
		else
		{
			resetContentY();
		}
	}

	public void StartUpdate()
	{
		// In non-center mode the next item starts at the clip's left edge (horizontal) or top edge
		// (vertical). In center mode it starts at 0.
		if ( scrollType == eScrollType.Hor )
		{
			if ( _isCenterMode )
			{
				_lastAddPositionX = 0;
			}
			else
			{
				_lastAddPositionX = 	_uipanel.clipRange.z * -0.5f;
			}
		}
		else
		{
			if ( _isCenterMode )
			{
				_lastAddPositionY = 0;
			}
			else
			{
				_lastAddPositionY =  _uipanel.clipRange.w * 0.5f;
			}
		}


		_clipRange = _uipanel.clipRange;

		// Cancelling first keeps repeated StartUpdate calls from stacking several timers.
		CancelInvoke("repeatActiveClippingOld");
		
		InvokeRepeating("repeatActiveClippingOld",0.0f, _updateDelay);
		
		isUpdating = true;
	}

	// 더이상 넘어갔을 때 이벤트를 호출해준다.
	// 아이템의 폭이 클립영역의 반보다 크면 잘못 플레이된다.
	private void checkAddActionHor(){
		
		int needIndex = -1;
		// Page to request next: with _listMaxCount 10 and 20 items, 20/10+1 = 3.
		needIndex = _itemList.Count / _listMaxCount + 1;
		
		GameObject lastItem = _itemList[_itemList.Count - 1];

		float currClipEndPos;
		Vector4 panelClip = _uipanel.clipRange;
		currClipEndPos = panelClip.x + _uipanel.clipRange.z * 0.5f;

		_oneItemWidth = lastItem.GetComponent<BoxCollider>().size.x;

		// Fires once the last item's right edge is left of the clip's right edge, so the list end
		// is visible. It fires again on every tick while that holds.
		if ( (lastItem.transform.localPosition.x + _oneItemWidth) < currClipEndPos )
		{
			MyDebug.Log ( "checkAddActionHor : true" );
			_addEventTarget.SendMessage( _addActionFun, needIndex, SendMessageOptions.DontRequireReceiver );

		}
	}

	private void checkAddActionVer()
	{
		int needIndex = -1;
		needIndex = _itemList.Count / _listMaxCount + 1;
		
		GameObject lastItem = _itemList[_itemList.Count - 1];
		
		float currClipEndPos;
		Vector4 panelClip = _uipanel.clipRange;
		currClipEndPos = panelClip.y - _uipanel.clipRange.w * 0.5f;
		
		_oneItemHeight = lastItem.GetComponent<BoxCollider>().size.y;
		
		// Vertical mirror of the check: fires when the last item's bottom edge is above the clip's
		// bottom edge.
		if ( (lastItem.transform.localPosition.y - _oneItemHeight) > currClipEndPos )
		{
			_addEventTarget.SendMessage( _addActionFun, needIndex, SendMessageOptions.DontRequireReceiver );
		}		
	}
	
	// 추가 이벤트를 부른다.
	private void checkAddAction(){
	
		if ( false == isUpdating )
		{
			return;
		}
		
		if ( _addActionFun.Equals( string.Empty ) || false == _addEventTarget  )
		{
			return;
		}
		
		// No request is sent until at least one full page of _listMaxCount items exists. With a
		// positive page size this also guarantees the Hor and Ver checks find a last item.
		if ( _itemList.Count < _listMaxCount )
		{
			return;
		}

		if ( scrollType == eScrollType.Hor )
		{
			checkAddActionHor();
		}
		else
		{
			checkAddActionVer();
		}
	}
	
	// 범위체크를 위해서 일정 시간마다 돌린다.
	private void repeatActiveClippingHor () {
		
		// 아이템의 폭
		if ( _oneItemWidth <= 0.0f )
		{
			return;
		}
		
		// 아이템의 토탈 폭이 ClipPanel 의 크기보다 커지는 순간 체크해야함 
		if ( (_itemList.Count * _oneItemWidth) / _widthCount > _clipRange.z )
		{
			Vector3 clipPosion = _clippedView.transform.localPosition;
			
			// Content moves left as it scrolls, so its negated x divided by item width gives the
			// first visible column. Multiplying by _widthCount gives that column's first item
			// index, and _updateOffset columns of margin are kept on each side.
			int startIndex = Mathf.FloorToInt( -1 * clipPosion.x / _oneItemWidth			
			                                  ) * _widthCount;
			
			startIndex -= _updateOffset * _widthCount;
			
			if ( startIndex < 0 ) startIndex = 0;
			
			int resultCount = ( Mathf.CeilToInt( _clipRange.z / _oneItemWidth ) + _updateOffset * 2 ) * _widthCount;

			// Hides items before and after the window, then shows the window itself.
			// setActiveAtRange clamps the tail call's count to the end of the list.
			setActiveAtRange( false, 0, startIndex );
			
			setActiveAtRange( false, startIndex + resultCount, _itemList.Count  );
			
			setActiveAtRange( true, startIndex, resultCount );			
		}
		
		checkAddAction();
	}

	private void repeatActiveClippingVer () {
		
		// 아이템의 높이
		if ( _oneItemHeight <= 0.0f )
		{
			return;
		}
		
		if ( (_itemList.Count * _oneItemHeight) / _widthCount > _clipRange.w )
		{
			Vector3 clipPosion = _clippedView.transform.localPosition;
			
			// With clip height 400, item height 100, _widthCount 2, _updateOffset 3 and view y
			// 550: start = 5*2-6 = 4 and count = (4+6)*2 = 20. Items 0-3 and from 24 onward are
			// hidden, and items 4-23 are shown.
			int startIndex = Mathf.FloorToInt( clipPosion.y / _oneItemHeight 		
			                                  ) * _widthCount;
			
			startIndex -= _updateOffset * _widthCount;
			
			if ( startIndex < 0 ) startIndex = 0;
			
			int resultCount = ( Mathf.CeilToInt( _clipRange.w / _oneItemHeight ) + _updateOffset * 2 ) * _widthCount;
			
			setActiveAtRange( false, 0, startIndex );
			
			setActiveAtRange( false, startIndex + resultCount, _itemList.Count  );
			
			setActiveAtRange( true, startIndex, resultCount );			
		}
		
		checkAddAction();
	}
	
	/// <summary>
	/// InvokeRepeating and CancelInvoke find this method by name, so renaming it also means
	/// changing their string literals.
	/// </summary>
	private void repeatActiveClippingOld () {
		
		if ( scrollType == eScrollType.Hor )
		{
			repeatActiveClippingHor();
		}
		else
		{
			repeatActiveClippingVer();
		}
		
	}

	// 가로일 경우의 아이템 추가
	private GameObject addItemForHor(GameObject item , float depth){
		
		// Reparents the item under the clipped view and resets its scale. The collider size read
		// next is used as the item size by all later spacing.
		item.transform.parent = _clippedView.transform;
		
		item.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		
		////		
		
		_oneItemWidth = item.GetComponent<BoxCollider>().size.x;
		_oneItemHeight = item.GetComponent<BoxCollider>().size.y;
		
		////
		float defY = _clipRange.y * -0.5f;
		
		float nPosX = item.transform.localPosition.x;

		float nPosY = 0.0f;
		
		// ㅁㅁㅁ 추가위치 설정
		int rowIndex = 0;
		
		// Each column holds _widthCount items stacked downward, with slot r at defY + h/2 - h*r.
		// With _widthCount 1, y stays 0.
		if ( _widthCount > 1 ) // 묶음이면 
		{
			rowIndex = _itemList.Count % _widthCount;
			nPosY = defY - _oneItemHeight * 0.5f -  _oneItemHeight * rowIndex;
			nPosY += _oneItemHeight;
		}
		
		if ( _isCenterMode )
		{
			nPosX = _lastAddPositionX;
		}
		else
		{
			// In non-center mode the item's centre sits half a width past the running edge.
			nPosX = _lastAddPositionX + _oneItemWidth * 0.5f;
		}
		
		item.transform.localPosition = new Vector3( nPosX , nPosY, depth );
		
		////
		
		if ( rowIndex == ( _widthCount - 1 ) )
		{
			_lastAddPositionX += _oneItemWidth;
		}
		
		csTableItemBase itemInfo = item.GetComponent<csTableItemBase>();
		// Index is assigned before Add, so it equals the item's list position.
		itemInfo.Index = _itemList.Count;
		
		_itemList.Add( item );
		
		return item;
	}
	
	
	// 세로일 경우의 아이템 추가
	private GameObject addItemForVer(GameObject item , float depth){
		
		item.transform.parent = _clippedView.transform;
		
		item.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		
		////		
		
		_oneItemWidth = item.GetComponent<BoxCollider>().size.x;
		_oneItemHeight = item.GetComponent<BoxCollider>().size.y;
		
		////
		float defX = _clipRange.z * -0.5f;
		float nPosX = 0.0f;
		float nPosY = item.transform.localPosition.y;

		// ㅁㅁㅁ 추가위치 설정
		int rowIndex = 0;
		
		// A row's items spread rightward from the clip's left edge. With clip width 600, item
		// width 200 and _widthCount 3, slots 0-2 get x -200, 0 and 200.
		if ( _widthCount > 1 ) // 묶음이면 
		{
			rowIndex = _itemList.Count % _widthCount;
			nPosX = defX + _oneItemWidth * 0.5f +  _oneItemWidth * rowIndex;
		}
		
		// Center mode puts every item at y 0, although the running edge still advances.
		if ( _isCenterMode )
		{
			nPosY = 0;
		}
		else
		{
			nPosY = _lastAddPositionY - _oneItemHeight * 0.5f;
		}
		
		item.transform.localPosition = new Vector3( nPosX , nPosY, depth );
		
		////
		
		if ( rowIndex == ( _widthCount - 1 ) )
		{
			_lastAddPositionY -= _oneItemHeight;
		}
		
		csTableItemBase itemInfo = item.GetComponent<csTableItemBase>();
		itemInfo.Index = _itemList.Count;
		
		_itemList.Add( item );
		
		return item;
	}
	
	// 프리팹으로 아이템을 추가한다.
	public GameObject addItemFromPrefab(string path, float depth = -1f ){
		
		// Instantiated at the origin; the add helpers then set parent, scale and position.
		GameObject item = Instantiate( Resources.Load( path ) ,  new Vector3( 0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;	
		
		if ( item == null )
		{
			Debug.Log("ERROR !!!! csTableItemManager addItemFromPrefab !!!!!!!!! item is null");
		}

		if ( scrollType == eScrollType.Hor )
		{
			return 	addItemForHor( item, depth );
		}
		else
		{
			return 	addItemForVer( item, depth );
		}
	}

	/// <summary>
	/// Stacks items in a single vertical column, ignoring scrollType, _widthCount and center mode.
	/// </summary>
	public GameObject addItemFromPrefabOld(string path, float depth ){
		
		GameObject item = Instantiate( Resources.Load( path ) ,  new Vector3( 0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;	
		
		if ( item == null )
		{
			Debug.Log("ERROR !!!! csTableItemManager addItemFromPrefab !!!!!!!!! item is null");
		}
		
		item.transform.parent = _clippedView.transform;
		
		item.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		
		////		
		_oneItemHeight = item.GetComponent<BoxCollider>().size.y;
		
		////
		item.transform.localPosition = new Vector3( 0.0f, _lastAddPositionY - _oneItemHeight * 0.5f, depth );
		
		////
		
		_lastAddPositionY -= _oneItemHeight;
		
		csTableItemBase itemInfo = item.GetComponent<csTableItemBase>();
		itemInfo.Index = _itemList.Count;
		
		_itemList.Add( item );
		
		return item;
	}
		
	// 아이템으로 추가
	public GameObject addItemFromItem(GameObject item, float depth )
	{
		if ( item == null )
		{
			Debug.Log("ERROR !!! NO ITEM");
		}

		if ( scrollType == eScrollType.Hor )
		{
			return 	addItemForHor( item, depth );
		}
		else
		{
			return 	addItemForVer( item, depth );
		}
	}
	
	public GameObject itemAtIndex( int index ){
		
		GameObject itemAt = null;
		
		// An index past the end is logged and returns null.
		if ( index >= _itemList.Count )
		{
			Debug.Log("ERROR !!!!!!!!!!  csTableItemManager itemFromIndex , index is over");
		}
		else
		{
			itemAt = _itemList[index];
		}
		
		return itemAt;
	}

	// csTableItemBase 를 상속받지 않은 클래스를 리턴받을 때
	public T itemComponentAtIndex<T>( int index ) where T : class  {
		GameObject item = itemAtIndex(index);
		
		csTableItemBase cTableItemBase = item.GetComponent<csTableItemBase>();

		// Returns what csTableItemBase.getComponent exposes, cast with as, so a mismatched T
		// yields null instead of throwing.
		return cTableItemBase.getComponent() as T;
	}
	
	public void removeAllItemSafe(){
		
		removeAllItemProc( true );
	}

	public void removeAllItem(){
		
		removeAllItemProc( false );
	}
	
	private void removeAllItemProc( bool isSafe ){
		
		// The timer is stopped first so no tick runs against items being destroyed.
		CancelInvoke("repeatActiveClippingOld");
		
		if ( null == _itemList )
		{
			return;
		}
		
		foreach ( GameObject item in _itemList ){
			
			// 임시
			item.transform.position = C.OUT_OF_VIEW_POS;
			
			csTableItemBase itemScript = item.GetComponent<csTableItemBase>();
			if ( isSafe )
			{
				itemScript.SafeDestroy();
			}
			else
			{
				Destroy( item );
			}
		}
		
		_itemList.Clear();

		// Restores the non-center starting edge, as StartUpdate does, and then scrolls the view
		// back to startY.
		if ( scrollType == eScrollType.Hor )
		{
			_lastAddPositionX = 	_uipanel.clipRange.z * -0.5f;
		}
		else
		{
			_lastAddPositionY =  _uipanel.clipRange.w * 0.5f;
		}
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		if ( scrollType == eScrollType.Hor )
		{
			resetContentX();
		}
		else
		{
			resetContentY();
		}
		
		// With isUpdating cleared, no add requests are sent until StartUpdate is called again.
		isUpdating = false;
	}
	
	
	public void removeItemToIndex( int index ){
		
		GameObject removeItem = itemAtIndex( index );
		
		if ( null != removeItem )
		{
			float sizeY = removeItem.GetComponent<BoxCollider>().size.y;
			float sizeX = removeItem.GetComponent<BoxCollider>().size.x;
			
			// The removed item's world position becomes the target for the item that follows it.
			Vector3 dscPos = removeItem.transform.position;
			
			_itemList.RemoveAt( index );
			
			Destroy( removeItem );
			
			// 남은 Item들을 한칸씩 앞으로 이동
			GameObject preItem = null;
			
			Vector3 nextPos = dscPos;
			Vector3 tempPos = dscPos;
			
			int i;
			
			// Each later item takes its predecessor's old position, closing the gap. Removing
			// index 2 from items at y 0,-100,-200,-300 moves the item at -300 to -200, and its
			// Index drops to 2.
			for ( i = index; i < _itemList.Count; i++ ){
				
				preItem = _itemList[i];
				
				tempPos = preItem.transform.position;
				
				preItem.transform.position = nextPos;
				
				nextPos = tempPos;
				
				csTableItemBase itemScript = preItem.GetComponent<csTableItemBase>();
				itemScript.Index--;			
			}
			
			// Pulls the running edge back one item size only when the remaining count ends mid-row
			// in the last slot, mirroring how the add helpers advanced it. With _widthCount 3,
			// going from 6 to 5 items gives rowIndex 2, so the edge moves back.
			if ( scrollType == eScrollType.Hor )
			{
				removeOneItemHor( sizeX );
			}
			else
			{
				removeOneItemVer( sizeY );
			}
		}
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		
		// After the content shrinks, the draggable panel is pulled back inside its bounds.
		UIDraggablePanel pan = _clippedView.GetComponent<UIDraggablePanel>();
		pan.RestrictWithinBounds( true );
	}
	
	
	// 하나를 지우고 나머지를 땡기려는 경우
	private IEnumerator test(){
		
		// Waits 0.2 seconds, then applies the same bounds restriction used after a removal.
		yield return new WaitForSeconds( 0.2f );
		
		
		UIDraggablePanel pan = _clippedView.GetComponent<UIDraggablePanel>();
		pan.RestrictWithinBounds( true );
	}
	
	private void removeOneItemHor( float sizeX )
	{
		// 추가위치 설정
		int rowIndex = 0;
		
		if ( _widthCount > 1 ) // 묶음이면 
		{
			rowIndex = _itemList.Count % _widthCount;
		}
		
		if ( rowIndex == ( _widthCount - 1 ) )
		{
			_lastAddPositionX -= sizeX;
		}
	}

	private void removeOneItemVer( float sizeY )
	{
		// 추가위치 설정
		int rowIndex = 0;
		
		if ( _widthCount > 1 ) // 묶음이면 
		{
			rowIndex = _itemList.Count % _widthCount;
		}
		
		if ( rowIndex == ( _widthCount - 1 ) )
		{
			_lastAddPositionY += sizeY;
		}
	}

	private void resetContentX(){
		
		Vector3 tempPos = _clippedView.transform.localPosition;
		
		tempPos.x = startY;
		
		_clippedView.transform.localPosition = tempPos;
		
		Vector4 clip = _uipanel.clipRange;
		
		// startY also supplies the x offset here. The clip centre is set to the negative of the
		// view's new position.
		clip.x =  -startY;
		
		_uipanel.clipRange = clip;
		
		// 스프링도 셋팅해야함 .. 안그러면 거덜나고 난리난다. 이놈이 기존의 위치를 기억하고 있다가 온다. -_-
		SpringPanel spring = _clippedView.GetComponent<SpringPanel>();
		
		if ( null != spring )
		{
			spring.target = _clippedView.transform.localPosition;
		}
	}

	private void resetContentY()
	{
		Vector3 tempPos = _clippedView.transform.localPosition;
		
		tempPos.y = startY;
		
		_clippedView.transform.localPosition = tempPos;
		
		Vector4 clip = _uipanel.clipRange;
		
		clip.y =  -startY;
		
		_uipanel.clipRange = clip;
		
		// 스프링도 셋팅해야함 .. 안그러면 거덜나고 난리난다. 이놈이 기존의 위치를 기억하고 있다가 온다. -_-
		SpringPanel spring = _clippedView.GetComponent<SpringPanel>();
		
		if ( null != spring )
		{
			spring.target = _clippedView.transform.localPosition;
		}
	}

	public void setActiveAtRange( bool isActive, int startIndex, int count ){
		
		// A start beyond the list does nothing, and an end beyond it is clamped, so count may
		// overshoot.
		if ( startIndex > _itemList.Count )
		{
			return;
		}
		
		GameObject currItem = null;	
		
		int lastIndex = startIndex + count;
		
		if ( lastIndex > _itemList.Count )
		{
			lastIndex = _itemList.Count;
		}
		
		for ( int i = startIndex; i < lastIndex; i++ ){
			
			currItem = _itemList[i];
			
			csTableItemBase itemScript = currItem.GetComponent<csTableItemBase>();
			
			// Only the item's children are toggled; the item stays in the list with its index and
			// position.
			itemScript.setChildActive( isActive );
			
		}				
	}
	
	public int getItemCount(){
		
		// Returns 0 before Awake has created the list.
		if ( null != _itemList )
		{
			return _itemList.Count;
		}
		
		return 0;
	}
	
}
