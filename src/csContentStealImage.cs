/*
 * Steal-image album content whose behavior comes entirely from csAlbumContentBase.
 */
using UnityEngine;

public class csContentStealImage : csAlbumContentBase 
{
}
