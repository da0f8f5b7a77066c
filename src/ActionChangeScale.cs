/*
 * Scales every object that carries targetTag by scaleMultiplier when the action runs, either at
 * once or smoothly. In smooth mode, Do stores one target scale for each object it finds in
 * targetScales, in the same order as the transforms array. Update then eases each object toward
 * its target, and after transitionTime seconds snaps it onto the target exactly. Objects are found
 * again on every Do, so tagged objects added later are included in the next run.
 */
using UnityEngine;
using System.Collections;

public class ActionChangeScale : IAction {

    public string targetTag = "Shadow";
    protected GameObject[] transforms;

    public float scaleMultiplier = 1.0f;
    public bool smooth;
    protected bool lerping;

    public float speed = 10;
    public float transitionTime = 1;
    protected float lerpTime;
    protected ArrayList targetScales = new ArrayList();

    public override void Do()
    {
        transforms = GameObject.FindGameObjectsWithTag(targetTag);
        if (!smooth)
        {
            foreach (GameObject t in transforms)
            {
                t.transform.localScale *= scaleMultiplier;
            }
        }
        else
        {
            lerping = true;
            // Each Do starts from fresh targets, one for each object found.
            targetScales.Clear();
            foreach (GameObject t in transforms)
            {
                targetScales.Add(t.transform.localScale * scaleMultiplier);
            }
            lerpTime = 0;
        }
    }

    void Update()
    {
        if (smooth)
        {
            int i = 0;
            if (lerping)
            {
                i = 0;
                foreach (GameObject t in transforms)
                {
                    // The blend factor deltaTime*speed closes a fixed share of the remaining gap
                    // each frame. For example, speed 10 at 60 fps moves about 17% of the way per
                    // frame, so the scale gets close to the target but does not quite reach it.
                    t.transform.localScale = Vector3.Lerp(t.transform.localScale, (Vector3)targetScales[i], Time.deltaTime * speed);
                    i++;
                }
                lerpTime += Time.deltaTime;
            }
            if (lerpTime > transitionTime)
            {
                i = 0;
                foreach (GameObject t in transforms)
                {
                    t.transform.localScale = (Vector3)targetScales[i];
                    i++;
                }
                lerping = false;
                lerpTime = 0;
            }
        }
    }
}
