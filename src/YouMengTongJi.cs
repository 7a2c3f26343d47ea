/*
 * Declares two private static strings and empty Start and Update methods.
 */
using UnityEngine;

public class YouMengTongJi : MonoBehaviour
{
	private static string appkey;
	private static string temp;

	void Start ()
	{
	}

	void Update ()
	{
	}
}
