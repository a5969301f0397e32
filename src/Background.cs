/*
 * Builds the backdrop sprite. init instantiates the others/background prefab under a panel and
 * gives it the shared atlas, and id picks which sprite is shown.
 */
using UnityEngine;
public class Background : MonoBehaviour
{
    public GameObject backgroundPrefeb;
    public GameObject backgroundUI;
    public UISprite backgroundSp;
    private int _id = 0;
    public int id
    {
        get
        {
            return this._id;
        }
        set
        {
            this._id = value;
            if (backgroundSp != null)
            {
                // For id 3 the sprite becomes background_03. If id is set before init, only the
                // number is stored.
                this.backgroundSp.spriteName = "background_0" + this._id;
            }
        }
    }
    void Start()
    {
    }
    public void init(UIPanel parent)
    {
        this.backgroundPrefeb = Resources.Load<GameObject>("others/background");
        this.backgroundUI = GameObject.Instantiate(backgroundPrefeb);
        this.backgroundSp = this.backgroundUI.GetComponent<UISprite>();
        this.backgroundSp.atlas = Atlas.getInstance().atlas;
        Util.setParent(this.backgroundSp, parent);
        this.backgroundSp.transform.localScale = new Vector3(1, 1, 1);
        // Offsets the sprite by half its size, so a 1024 by 768 sprite sits at (-512, 384).
        this.backgroundSp.transform.localPosition = new Vector3((-1) * (this.backgroundSp.width / 2), this.backgroundSp.height / 2, 0);
    }
}
