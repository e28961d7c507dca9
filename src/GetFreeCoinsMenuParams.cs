/*
 * Extends Window2Params with a single AlertMenu.ClickAction field named closeFunc.
 */
using UnityEngine;

public class GetFreeCoinsMenuParams : Window2Params
{
    public AlertMenu.ClickAction closeFunc;
}
