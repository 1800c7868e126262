/*
 * Shows a fixed sell-confirmation prompt in the text mesh on start.
 */
using UnityEngine;

public class QuestionNoti : MonoBehaviour
{
    public tk2dTextMesh texhMesh;
    void Start()
    {
        texhMesh.text = "Do you want sell this item?";
        texhMesh.Commit();
    }

}
