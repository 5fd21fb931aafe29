/*
 * Album table row type that adds nothing to csTableItemBase.
 */
using UnityEngine;

public class csAlbumListItem : csTableItemBase 
{

}
