/*
 * Fashion-history album content whose behavior comes entirely from csAlbumContentBase.
 */
using UnityEngine;

public class csContentFashionHistory : csAlbumContentBase 
{
}
