using JsDrawControl.Util;

namespace JsDrawControl
{
    #region 用紙配置方向指定用の列挙体
    /// <summary>
    /// 用紙配置方向指定用の列挙体
    /// </summary>
    public enum PaperOrientation
    {
        /// <summary>
        /// 横
        /// </summary>
        LandScape = 0X1,
        /// <summary>
        /// 縦
        /// </summary>
        Portrait
    }
    #endregion

    #region 用紙種類指定用の列挙体
    /// <summary>
    /// 用紙種類指定用の列挙体
    /// </summary>
    /// <remarks>
    /// １ｍｍ＝約１／２５（４ｍｍ＝約１／６）インチ
    /// １インチ＝約２５．４ｍｍ（CGI単位＝メートル単位）
    /// </remarks>
    public enum PaperKind
    {
        /// <summary>
        /// 定形外
        /// </summary>
        Custom = 0X1,
        /// <summary>
        /// はがき
        /// </summary>
        JapanesePostCard = 0XB,
        /// <summary>
        /// 往復はがき
        /// </summary>
        JapanesePostCardR = 0XC,

        /// <summary>
        /// 写真
        /// </summary>
        PhotoE = 0X15,
        /// <summary>
        ///  写真 L 
        /// </summary>
        PhotoL = 0X16,
        /// <summary>
        /// 写真 2L Hagaki
        /// </summary>
        PhotoHV,
        /// <summary>
        /// 写真  Panorama
        /// </summary>
        PhotoLP,
        /// <summary>
        /// 写真 KG(127mm X 178mm) 
        /// </summary>
        PhotoKC,
        /// <summary>
        /// 写真 KGH
        /// </summary>
        PhotoKH,
        /// <summary>
        /// KGP
        /// </summary>
        PhotoKP,
        /// <summary>
        /// 写真 2L(127mm X 178mm)
        /// </summary>
        Photo2L,
        /// <summary>
        /// 写真 2LH
        /// </summary>
        Photo2LH,
        /// <summary>
        /// 写真 2LP
        /// </summary>
        Photo2LP,

        /// <summary>
        /// レター
        /// </summary>
        Letter = 0X29,
        /// <summary>
        ///  リーガル
        /// </summary>
        Legal,
        /// <summary>
        /// タブロイド：432mm×279mm
        /// </summary>
        Tabloid,

        /// <summary>
        /// コンパクトディスク：120mm×120mm
        /// </summary>
        CompactDisc = 0X33,

        /// <summary>
        /// A0：1189mm×841mm
        /// </summary>
        A0 = 0X3D,
        /// <summary>
        /// A1：841mm×594mm
        /// </summary>
        A1,
        /// <summary>
        /// A2：594mm×420mm 
        /// </summary>
        A2,
        /// <summary>
        /// A3：420mm×297mm 
        /// </summary>
        A3,
        /// <summary>
        /// A4：297mm×210mm 
        /// </summary>
        A4,
        /// <summary>
        /// A5：210mm×148mm 
        /// </summary>
        A5,
        /// <summary>
        /// A6：148mm×105mm 
        /// </summary>
        A6,
        /// <summary>
        /// A7：105mm×74mm 
        /// </summary>
        A7,
        /// <summary>
        /// A8：74mm×52mm 
        /// </summary>
        A8,
        /// <summary>
        /// A9：52mm×37mm 
        /// </summary>
        A9,
        /// <summary>
        /// A10：37mm×26mm
        /// </summary>
        A10,

        /// <summary>
        /// B0：1456mm×1028mm 
        /// </summary>
        B0,
        /// <summary>
        /// B1，大判ポスター：1028mm×728mm 
        /// </summary>
        B1,
        /// <summary>
        /// B2，ポスター：728mm×514mm 
        /// </summary>
        B2,
        /// <summary>
        /// B3，大型本 
        /// </summary>
        B3,
        /// <summary>
        /// B4，事務用品，書類：364mm×257mm 
        /// </summary>
        B4,
        /// <summary>
        /// B5：257mm×182mm 
        /// </summary>
        B5,
        /// <summary>
        /// B6，文庫本：182mm×128mm 
        /// </summary>
        B6,
        /// <summary>
        /// B7：128mm×91mm 
        /// </summary>
        B7,
        /// <summary>
        /// B8：91mm×64mm 
        /// </summary>
        B8,
        /// <summary>
        /// B9：64mm×45mm 
        /// </summary>
        B9,
        /// <summary>
        /// B10：45mm×32mm 
        /// </summary>
        B10
    }
    #endregion
}
