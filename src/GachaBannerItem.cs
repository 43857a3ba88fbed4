/*
 * Holds one gacha banner's data: a numeric id, an image name, an image path, and opening and
 * closing times kept as plain strings. Nothing here parses the times or checks that the path
 * matches the name; callers fill and read every value through the properties.
 */
using UnityEngine;


public class GachaBannerItem
{

    //--------------- Method ---------------

    public GachaBannerItem()
    {
        // Starts every field at zero or an empty string, so a fresh banner hands out no null
        // strings until a caller sets one.
        gacha_banner_id = 0;
        gacha_banner_img_name = string.Empty;
        open_time = string.Empty;
        close_time = string.Empty;
        gacha_banner_img_path = string.Empty;
    }

    public int GachaBannerId
    {
        get
        {
            return gacha_banner_id;
        }
        set
        {
            gacha_banner_id = value;
        }
    }

    public string GachaBannerImgName
    {
        get
        {
            return gacha_banner_img_name;
        }
        set
        {
            gacha_banner_img_name = value;
        }
    }

    /// <summary>
    /// Stored and returned as given; this class neither parses it nor compares it with the close
    /// time.
    /// </summary>
    public string OpenTime
    {
        get
        {
            return open_time;
        }
        set
        {
            open_time = value;
        }
    }

    public string CloseTime
    {
        get
        {
            return close_time;
        }
        set
        {
            close_time = value;
        }
    }

    public string GachaBannerImgPath
    {
        get
        {
            return gacha_banner_img_path;
        }
        set
        {
            gacha_banner_img_path = value;
        }
    }


    //--------------- debug ---------------

    public void DumpLog(int id)
    {
		
    }

    //--------------- data ---------------

    //ガチャバナーID
    private int gacha_banner_id;

    //ガチャバナー画像名
    private string gacha_banner_img_name;

    //公開開始
    private string open_time;

    //公開終了
    private string close_time;

    //ガチャバナー画像パス
    private string gacha_banner_img_path;
}
