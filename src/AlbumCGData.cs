/// <summary>
/// Album CG entry: Name is the image-key prefix, and Max, defaulting to 1, is the highest numbered
/// suffix checked.
/// </summary>
public class AlbumCGData {

/// 封面名稱
    private string _Name="";
    public string Name{
        get{return _Name;}
        set{_Name=value;}
    }

    private int _Max=1;
    public int Max{
        get{return _Max;}
        set{_Max=value;}
    }

}
