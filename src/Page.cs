/*
 * Each pickup takes the next material loaded from Resources/Sprites/Pages, shows the page in front
 * of the camera and updates the shared counter text. A click or Action press closes the newest
 * page, and closing the page that used the last material calls Sun.FadeToNight. The static index
 * is shared by all pages.
 */
using UnityEngine.UI;
using UnityEngine;

public class Page : InteractableObject {

    private static Material[] pagesMat = null;
    private static int idxFound;
    private static Text nbPages;

    private int myIdx = -1;

    protected override void Start()
    {
        // idxFound is static and is reset in every page's Start, so -1 means no page has been
        // found yet.
        idxFound = -1;
        base.Start();
        pagesMat = Resources.LoadAll<Material>("Sprites/Pages");
        nbPages = GameObject.Find("NbPages").GetComponent<Text>();
        nbPages.enabled = false;
    }

    protected override void DoActionDown()
    {
        if(!PlayerBehaviour.isLookingItem)
        {
            if (idxFound == -1)
            {
                nbPages.enabled = true;
            }
            // The first pickup turns -1 into 0, so the label reads "Pages : 1 / 3".
            idxFound++;
            nbPages.text = "Pages : " + (idxFound+1) + " / 3";
            myIdx = idxFound;
            // The page that gets the last material is widened to twice its width on x.
            if(idxFound == pagesMat.Length-1)
            {
                transform.localScale = new Vector3(transform.localScale.x * 2.0f, transform.localScale.y, transform.localScale.z);
            }
            GetComponent<Renderer>().material = pagesMat[idxFound];
            GetComponent<Renderer>().material.shader = InteractableObject.highlightShader;
            transform.LookAt(Camera.main.transform);
            transform.Rotate(Vector3.right*75.0f);
            transform.position = Camera.main.transform.position + Camera.main.transform.forward;

            // The flag is set after a short delay, so the close check in Update only starts after
            // the opening frame.
            Invoke("SetLookingItem", 0.05f);

            SoundManager.PlaySound("take_page");
        }
    }

    /*
     * Update is called at every frame
     */
    protected override void Update()
    {
        base.Update();

        // Only the page whose myIdx matches the latest idxFound reacts, so older pages ignore the
        // close input.
        if (myIdx == idxFound && PlayerBehaviour.isLookingItem)
        {
            if(Input.GetMouseButtonDown(0) || Input.GetButtonDown("Action"))
            {
                PlayerBehaviour.isLookingItem = false;
                if(idxFound == pagesMat.Length-1)
                {
                    Sun.FadeToNight();
                }
                Destroy(this.gameObject);
            }
        }
    }

    private void SetLookingItem()
    {
        PlayerBehaviour.isLookingItem = true;
    }
}
