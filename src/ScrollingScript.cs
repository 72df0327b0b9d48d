using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Loops the child tiles that have a Renderer. Other children are ignored and never moved.
/// </summary>
public class ScrollingScript : MonoBehaviour {

    public bool isHorizontal = true; //Set false if scrolling is vertical.

    private List<Transform> backgroundPart;

    private void Start() {
        backgroundPart = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++) {
            Transform child = transform.GetChild(i);
            //Add child only if it's part of the scrolling background, not if it's some other gameobject
            if (child.GetComponent<Renderer>() != null) {
                backgroundPart.Add(child);
            }
        }
        //Sort parts by position, so that their order is natural (needed for repositioning)
        backgroundPart = backgroundPart.OrderBy(
            t => isHorizontal ? t.position.x : t.position.y
            ).ToList();
    }
   
    private void Update() {
        //Always process the first part for scrolling
        //Check, if it goes fully out of camera view, then reposition it behind others, after the last part 
        Transform firstPart = backgroundPart.FirstOrDefault();
        // With no tiles, nothing happens.
        if (firstPart != null) {
            //Last part is used here for checks
            Transform lastPart = backgroundPart.LastOrDefault();
            // Compares tile pivots with the camera centre, not tile edges.
            float lastPartPosition = isHorizontal ? lastPart.transform.position.x : lastPart.transform.position.y;
            //Reset x or y position of firstPart only, if the part is fully hidden from the camera view.
            float mainCameraPositioned = isHorizontal ? Camera.main.transform.position.x : Camera.main.transform.position.y;
            float firstPartPosition = isHorizontal ? firstPart.transform.position.x : firstPart.transform.position.y;
            //If part is hidden from camera view..
            if (lastPartPosition <= mainCameraPositioned) {
                //Reposition part on which width/height it has.
                Vector3 lastPos = lastPart.transform.position;
                // World-space bounds, so the size includes scale and rotation.
                Vector3 lastSize = (lastPart.GetComponent<Renderer>().bounds.max - lastPart.GetComponent<Renderer>().bounds.min);
                // The 0.1 overlap applies only when horizontal. For example, last at x=10 and
                // width 5 puts first at 14.9.
                float aux_x = isHorizontal ? lastPos.x + lastSize.x - 0.1f : firstPart.position.x;
                float aux_y = isHorizontal ? firstPart.position.y : lastPos.y + lastSize.y;
                firstPart.position = new Vector3(aux_x, aux_y, firstPart.position.z);
                backgroundPart.Remove(firstPart);
                // Moving the tile to the end keeps the list in spatial order, so index 0 stays the
                // trailing tile.
                backgroundPart.Add(firstPart);
            }
            //Otherwise, if part is not visible from camera view
            else if (firstPartPosition > mainCameraPositioned) {
                //Reposition last part, behind the first part.
                Vector3 firstPartPos = firstPart.transform.position;
                Vector3 firstPartSize = (firstPart.GetComponent<Renderer>().bounds.max - firstPart.GetComponent<Renderer>().bounds.min);
                // Mirrors the forward wrap, but without the 0.1 overlap.
                float aux_x = isHorizontal ? firstPartPos.x - firstPartSize.x : lastPart.position.x;
                float aux_y = isHorizontal ? lastPart.position.y : firstPartPos.y - firstPartSize.y;
                lastPart.position = new Vector3(aux_x, aux_y, lastPart.position.z);
                backgroundPart.Remove(lastPart);
                backgroundPart.Insert(0, lastPart);
            }
        }
    }
}
