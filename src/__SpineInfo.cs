/*
 * An empty subclass of foEff that adds no members.
 */
using UnityEngine;

public class __SpineInfo : foEff
{
}
