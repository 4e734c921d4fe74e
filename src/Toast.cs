/*
 * Offers a static showToast(string) whose body is empty, so calls to it have no effect.
 */
using UnityEngine;
public class Toast : MonoBehaviour
{
    public static void showToast(string str)
    {
    }
}
