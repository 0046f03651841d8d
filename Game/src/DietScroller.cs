/*
 * Fills an NGUI scroll view with store cells only as they are needed. Start creates the first and
 * last cells, and each frame Update turns the panel offset into a first visible index and creates
 * the cells around it. Each cell is placed at its index times the cell size and filled from
 * UIStore.StoreItem at that index. The Item on each cell destroys it once it drifts out of range,
 * which leaves its itemList slot reading as false, so AddItem can build it again when it scrolls
 * back.
 */
using UnityEngine;

public class DietScroller : MonoBehaviour {

    public Transform panel;             //這個要掛的位置，其實我也不確定是不是要掛上去
    public GameObject itemPrefab;       //要生成的拘圖（但實際上要生的是拘圖裡面的內容）
    private float posX;                 //scroll view的當前X軸
    private float posY;                 //scroll view的當前Y軸

    public ScrollMode scrollMode;

    public enum ScrollMode 
    { 
        Horizontal, 
        Vertical 
    }

    public GameObject[] itemList;       //存放所有的item
    /// <summary>
    /// Static, so every DietScroller shares this count; itemList is sized from it and AddItem
    /// rejects indexes outside 0 to total - 1.
    /// </summary>
    public static int total = 100;                //NGUI中要顯示的項目數量
    public int bundle = 3;              //拘圖的規格
    public float cellWidth = 102;       //拘圖的大小（非常重要）
    public float cellHeight = 102;


    
    // Use this for initialization
	void Start () {
        //這行是讀入拘圖（拘圖裡面還有要生成的真實內容）
        itemPrefab = (GameObject)Resources.Load("Prefab/Store/item");

        itemList = new GameObject[total];
        AddItem(0);//新增第一個拘圖
        AddItem(total - 1);//新增最後一個拘圖
	}

    //新增拘圖（總之就是要長到NGUI想要的樣子就好）
    void AddItem(int seq)
    {
        if (itemList == null) 
            return;

        if (seq < 0 || seq >= total) 
            return;

        // A destroyed GameObject tests false in Unity, so a slot whose cell Item destroyed is
        // rebuilt here instead of skipped.
        if (itemList[seq]) 
            return;


        GameObject go = NGUITools.AddChild(gameObject, itemPrefab);               //還記得那個拘圖嗎（就是要長到NGUI想要的樣子）
        UpdateItem(go, seq);                  //如果你有那個拘圖的話，你就要顯示他（所以是update）
        UpdateItemContent(go, seq);           //但你拘圖裡面沒東西阿～～～～～～～～～該怎麼辦～～～～～～

        itemList[seq] = go;                   //就把item存起來阿
    }

    //更新拘圖（這很重要）
    void UpdateItem(GameObject go, int seq)
    {
        Item item = go.GetComponent<Item>();
        
        // Example: with cellWidth 102 and bundle 3, seq 3 sits at x 306 and its allowed range is
        // -102 to 306.
        if (scrollMode == ScrollMode.Horizontal)
        {
            go.transform.localPosition = Vector3.right * (float)seq * cellWidth;    //排拘圖～這行可以把item放到拘圖裡面去
            item.min = -cellWidth;                                                  //นำไอเท็ม มาจัดกลุ่มอย่าลืม! Min และ Max
            item.max = ((float)bundle) * cellWidth;
        }
        else if (scrollMode == ScrollMode.Vertical)
        {
            go.transform.localPosition = Vector3.down * (float)seq * cellHeight;    
            item.min = -cellHeight;                                                   
            item.max = ((float)bundle) * cellHeight ;   
        }

        // The first and last cells are marked on so that Item never destroys them.
        if (seq == 0 || seq == total - 1)
        {
            item.on = true;
        }
    }

    //更新拘圖內部的東西（就是更新拘圖裡面的東西啦～啊不然是～～）
    void UpdateItemContent(GameObject go, int seq)
    {
        // StoreItem is indexed by seq, so it needs an entry for every index up to total - 1.
        go.name = ("item_" + UIStore.StoreItem[seq].ItemID);

        UILabel Name         = go.transform.FindChild("Label_GoldLeafCup").GetComponent<UILabel>();
        Name.text            = Localization.Get(UIStore.StoreItem[seq].NameID.ToString());
        UITexture itemTexure = go.transform.FindChild("Icon_GoldLeafCup").GetComponent<UITexture>();                
        itemTexure.mainTexture = (Texture)Resources.Load("Texture/" + UIStore.StoreItem[seq].IconID.ToString());
        UILabel NumText      = go.transform.FindChild("Label_Price").GetComponent<UILabel>();            // Price
        NumText.text          = UIStore.StoreItem[seq].BuyPrice.ToString();

        if (UIStore.StoreItem[seq].IsShowIcon == 1)                                                             // .Discount Check
        {
            go.transform.FindChild("Icon_Discount").gameObject.SetActive(true);                         
        }
        Debug.Log(UIStore.StoreItem[seq].BuyPriceType);
        Debug.Log(UIStore.StoreItem[seq].GiveCount);
    }
    void Update()
    {
        int first = 0;
        //控制歸0
        if (scrollMode == ScrollMode.Horizontal)
        {
            posX = panel.localPosition.x;
            // Example: panel x -250 with cellWidth 102 gives -2.45, floored to -3, so first is 3.
            first = Mathf.Abs(Mathf.FloorToInt(posX / cellWidth));
        }
        else if (scrollMode == ScrollMode.Vertical)
        {
            posY = panel.localPosition.y;
            first = Mathf.Abs(Mathf.FloorToInt(posY / cellHeight));
        }
        // With bundle 3 this asks for first - 1 through first + 2; AddItem skips out-of-range and
        // existing cells.
        for (int i = -1; i < bundle; i++)
        {
            AddItem(i + first);
        }


    }

}
