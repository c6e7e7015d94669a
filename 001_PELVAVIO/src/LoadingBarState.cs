/*
 * Names loading bar displays with explicit values: LoadingBar 3, ErrorButton 2, ErrorText 1.
 */
using UnityEngine;

public enum LoadingBarState
{
	LoadingBar=3,
	ErrorButton=2,
	ErrorText=1
}
