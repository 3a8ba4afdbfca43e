/*
 * Empty property attribute with no data; it works only as a marker.
 */
using UnityEngine;

public class SoundAttribute : PropertyAttribute
{

}
