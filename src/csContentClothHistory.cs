/*
 * Cloth-history album content whose behavior comes entirely from csAlbumContentBase.
 */
using UnityEngine;

public class csContentClothHistory : csAlbumContentBase 
{
}
