/*
 * Holds an editable copy of the DOM window and account settings. The constructor copies each value
 * from Scalper.Properties.Settings.Default into a property, callers change the properties, and
 * Save writes back only the values that differ before persisting the settings store. Nothing
 * reaches the stored settings until Save runs, so an instance that is never saved leaves them
 * untouched. Two values change shape on the way. The font is kept only as its size, and the panel
 * dock position is held as an index from 0 to 3 through DockStyleToIndex and IndexToDockStyle. A
 * changed view mode also clears the stored column state when saved.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Scalper.Forms
{
  public class DOM_Properties
  {
    public string   Account                       { get; set; }
    public string   ClientCode                    { get; set; }
    public string   FortsAccount                  { get; set; }
    public int      LimitKind                     { get; set; }
    public bool     LimitsInPieces                { get; set; }
    /// <summary>
    /// Stored as DOMViewMode. Save handles a change to this value specially by resetting
    /// WinDOMColumnsState before storing the new mode.
    /// </summary>
    public int      ViewMode                      { get; set; }
    public bool     BuyOnTop                      { get; set; }
    public Color    BuyBackColor                  { get; set; }
    public Color    SellBackColor                 { get; set; }
    public Color    BuyTextColor                  { get; set; }
    public Color    SellTextColor                 { get; set; }
    public Color    SpreadBackColor               { get; set; }
    public Color    SpreadTextColor               { get; set; }
    public bool     MarkAveragePositionPrice      { get; set; }
    public Color    AveragePositionPriceBackColor { get; set; }
    public Color    AveragePositionPriceTextColor { get; set; }
    public bool     AveragePositionPriceBold      { get; set; }
    public bool     MarkLargeOrders               { get; set; }
    public Color    LargeBuyOrderBackColor        { get; set; }
    public Color    LargeBuyOrderTextColor        { get; set; }
    public Color    LargeSellOrderBackColor       { get; set; }
    public Color    LargeSellOrderTextColor       { get; set; }
    public bool     LargeOrderBold                { get; set; }
    public bool     ShowGrid                      { get; set; }
    public Color    GridColor                     { get; set; }
    /// <summary>
    /// Only the size of the stored DOMFont is exposed. Family, style and unit stay with the stored
    /// font and are reused when Save builds a new Font of this size.
    /// </summary>
    public float    FontSize                      { get; set; }
    /// <summary>
    /// RowsNum and RowsHeight are decimal here, but the stored settings are compared and written as
    /// int, so Save drops any fraction: 12.9 is stored as 12.
    /// </summary>
    public decimal  RowsNum                       { get; set; }
    public decimal  RowsHeight                    { get; set; }
    public bool     Disperse                      { get; set; }
    public bool     AlwaysShowOwnOrders           { get; set; }
    public bool     OnTop                         { get; set; }
    /// <summary>
    /// Index 0 to 3 for Bottom, Top, Left and Right, converted from the stored DockStyle on load
    /// and back on save. Any other index is saved as Bottom.
    /// </summary>
    public int      FlowLayoutPanelPosition       { get; set; }
    public bool     FlowLayoutPanelShowLabels     { get; set; }
    public bool     ShowShortName                 { get; set; }

    /// <summary>
    /// Конструктор настроек окна стакана котировок
    /// </summary>
    public DOM_Properties()
    {
      // Each property starts from the current stored value. Later edits stay in this object until
      // Save writes them back.
      Account                       = Scalper.Properties.Settings.Default.Account;
      ClientCode                    = Scalper.Properties.Settings.Default.ClientCode;
      FortsAccount                  = Scalper.Properties.Settings.Default.FortsAccount;
      LimitKind                     = Scalper.Properties.Settings.Default.LimitKind;
      LimitsInPieces                = Scalper.Properties.Settings.Default.LimitsInPieces;
      ViewMode                      = Scalper.Properties.Settings.Default.DOMViewMode;
      BuyOnTop                      = Scalper.Properties.Settings.Default.DOMBuyOnTop;
      BuyBackColor                  = Scalper.Properties.Settings.Default.DOMBuyBackColor;
      SellBackColor                 = Scalper.Properties.Settings.Default.DOMSellBackColor;
      BuyTextColor                  = Scalper.Properties.Settings.Default.DOMBuyTextColor;
      SellTextColor                 = Scalper.Properties.Settings.Default.DOMSellTextColor;
      SpreadBackColor               = Scalper.Properties.Settings.Default.DOMSpreadBackColor;
      SpreadTextColor               = Scalper.Properties.Settings.Default.DOMSpreadTextColor;
      MarkAveragePositionPrice      = Scalper.Properties.Settings.Default.DOMMarkAveragePositionPrice;
      AveragePositionPriceBackColor = Scalper.Properties.Settings.Default.DOMAveragePositionPriceBackColor;
      AveragePositionPriceTextColor = Scalper.Properties.Settings.Default.DOMAveragePositionPriceTextColor;
      AveragePositionPriceBold      = Scalper.Properties.Settings.Default.DOMAveragePositionPriceBold;
      MarkLargeOrders               = Scalper.Properties.Settings.Default.DOMMarkLargeOrders;
      LargeBuyOrderBackColor        = Scalper.Properties.Settings.Default.DOMLargeBuyOrderBackColor;
      LargeBuyOrderTextColor        = Scalper.Properties.Settings.Default.DOMLargeBuyOrderTextColor;
      LargeSellOrderBackColor       = Scalper.Properties.Settings.Default.DOMLargeSellOrderBackColor;
      LargeSellOrderTextColor       = Scalper.Properties.Settings.Default.DOMLargeSellOrderTextColor;
      LargeOrderBold                = Scalper.Properties.Settings.Default.DOMLargeOrderBold;
      ShowGrid                      = Scalper.Properties.Settings.Default.DOMShowGrid;
      GridColor                     = Scalper.Properties.Settings.Default.DOMGridColor;
      // The size is in the font's own Unit, and Save keeps that unit when it builds the
      // replacement font.
      FontSize                      = Scalper.Properties.Settings.Default.DOMFont.Size;
      RowsNum                       = Scalper.Properties.Settings.Default.DOMRowsNum;
      RowsHeight                    = Scalper.Properties.Settings.Default.DOMRowsHeight;
      Disperse                      = Scalper.Properties.Settings.Default.DOMDisperse;
      AlwaysShowOwnOrders           = Scalper.Properties.Settings.Default.DOMAlwaysShowOwnOrders;
      OnTop                         = Scalper.Properties.Settings.Default.DOMOnTop;
      // A stored dock of Fill or None matches no case in DockStyleToIndex and becomes index 0.
      // After Save it is therefore stored as Bottom, because IndexToDockStyle(0) differs from the
      // old value.
      FlowLayoutPanelPosition       = DockStyleToIndex(Scalper.Properties.Settings.Default.FlowLayoutPanelPosition);
      FlowLayoutPanelShowLabels     = Scalper.Properties.Settings.Default.FlowLayoutPanelShowLabels;
      ShowShortName                 = Scalper.Properties.Settings.Default.ShowShortName;
    }

    /// <summary>
    /// Сохранить настройки в параметрах приложения
    /// </summary>
    public void Save()
    {
      // Each stored setting is assigned only when it differs from its property. For strings, !=
      // compares by value. The single Settings.Default.Save call at the end persists the store
      // whether or not anything changed.
      if (Scalper.Properties.Settings.Default.Account != Account)
        Scalper.Properties.Settings.Default.Account = Account;

      if (Scalper.Properties.Settings.Default.ClientCode != ClientCode)
        Scalper.Properties.Settings.Default.ClientCode = ClientCode;

      if (Scalper.Properties.Settings.Default.FortsAccount != FortsAccount)
        Scalper.Properties.Settings.Default.FortsAccount = FortsAccount;

      if (Scalper.Properties.Settings.Default.LimitKind != LimitKind)
        Scalper.Properties.Settings.Default.LimitKind = LimitKind;

      if (Scalper.Properties.Settings.Default.LimitsInPieces != LimitsInPieces)
        Scalper.Properties.Settings.Default.LimitsInPieces = LimitsInPieces;

      // When the view mode has changed, WinDOMColumnsState is first replaced with an empty
      // StringCollection, dropping the column state kept under the previous mode, and then the new
      // mode is stored. An unchanged mode leaves both settings alone.
      if (ViewMode != Scalper.Properties.Settings.Default.DOMViewMode)
      {
        Scalper.Properties.Settings.Default.WinDOMColumnsState = new System.Collections.Specialized.StringCollection();
        Scalper.Properties.Settings.Default.DOMViewMode        = ViewMode;
      }

      if (Scalper.Properties.Settings.Default.DOMBuyOnTop != BuyOnTop)
        Scalper.Properties.Settings.Default.DOMBuyOnTop = BuyOnTop;

      // Color's != compares the ARGB value together with the name state. A named color and an
      // unnamed color with equal ARGB therefore count as different, and the setting is rewritten.
      if (Scalper.Properties.Settings.Default.DOMBuyBackColor != BuyBackColor)
        Scalper.Properties.Settings.Default.DOMBuyBackColor = BuyBackColor;

      if (Scalper.Properties.Settings.Default.DOMSellBackColor != SellBackColor)
        Scalper.Properties.Settings.Default.DOMSellBackColor = SellBackColor;

      if (Scalper.Properties.Settings.Default.DOMBuyTextColor != BuyTextColor)
        Scalper.Properties.Settings.Default.DOMBuyTextColor = BuyTextColor;

      if (Scalper.Properties.Settings.Default.DOMSellTextColor != SellTextColor)
        Scalper.Properties.Settings.Default.DOMSellTextColor = SellTextColor;

      if (Scalper.Properties.Settings.Default.DOMSpreadBackColor != SpreadBackColor)
        Scalper.Properties.Settings.Default.DOMSpreadBackColor = SpreadBackColor;

      if (Scalper.Properties.Settings.Default.DOMSpreadTextColor != SpreadTextColor)
        Scalper.Properties.Settings.Default.DOMSpreadTextColor = SpreadTextColor;

      if (Scalper.Properties.Settings.Default.DOMMarkAveragePositionPrice != MarkAveragePositionPrice)
        Scalper.Properties.Settings.Default.DOMMarkAveragePositionPrice = MarkAveragePositionPrice;

      if (Scalper.Properties.Settings.Default.DOMAveragePositionPriceBackColor != AveragePositionPriceBackColor)
        Scalper.Properties.Settings.Default.DOMAveragePositionPriceBackColor = AveragePositionPriceBackColor;

      if (Scalper.Properties.Settings.Default.DOMAveragePositionPriceTextColor != AveragePositionPriceTextColor)
        Scalper.Properties.Settings.Default.DOMAveragePositionPriceTextColor = AveragePositionPriceTextColor;

      if (Scalper.Properties.Settings.Default.DOMAveragePositionPriceBold != AveragePositionPriceBold)
        Scalper.Properties.Settings.Default.DOMAveragePositionPriceBold = AveragePositionPriceBold;

      if (Scalper.Properties.Settings.Default.DOMMarkLargeOrders != MarkLargeOrders)
        Scalper.Properties.Settings.Default.DOMMarkLargeOrders = MarkLargeOrders;

      if (Scalper.Properties.Settings.Default.DOMLargeBuyOrderBackColor != LargeBuyOrderBackColor)
        Scalper.Properties.Settings.Default.DOMLargeBuyOrderBackColor = LargeBuyOrderBackColor;

      if (Scalper.Properties.Settings.Default.DOMLargeBuyOrderTextColor != LargeBuyOrderTextColor)
        Scalper.Properties.Settings.Default.DOMLargeBuyOrderTextColor = LargeBuyOrderTextColor;

      if (Scalper.Properties.Settings.Default.DOMLargeSellOrderBackColor != LargeSellOrderBackColor)
        Scalper.Properties.Settings.Default.DOMLargeSellOrderBackColor = LargeSellOrderBackColor;

      if (Scalper.Properties.Settings.Default.DOMLargeSellOrderTextColor != LargeSellOrderTextColor)
        Scalper.Properties.Settings.Default.DOMLargeSellOrderTextColor = LargeSellOrderTextColor;

      if (Scalper.Properties.Settings.Default.DOMLargeOrderBold != LargeOrderBold)
        Scalper.Properties.Settings.Default.DOMLargeOrderBold = LargeOrderBold;

      if (Scalper.Properties.Settings.Default.DOMShowGrid != ShowGrid)
        Scalper.Properties.Settings.Default.DOMShowGrid = ShowGrid;

      if (Scalper.Properties.Settings.Default.DOMGridColor != GridColor)
        Scalper.Properties.Settings.Default.DOMGridColor = GridColor;

      // Font.Size is in the font's own unit, so the new font keeps that unit and the style.
      if (Scalper.Properties.Settings.Default.DOMFont.Size != FontSize)
        Scalper.Properties.Settings.Default.DOMFont = new System.Drawing.Font(Scalper.Properties.Settings.Default.DOMFont.FontFamily, FontSize, Scalper.Properties.Settings.Default.DOMFont.Style, Scalper.Properties.Settings.Default.DOMFont.Unit);

      // The explicit decimal-to-int cast truncates toward zero and throws OverflowException for
      // values outside the int range. The same cast is used for the test and the write, so with a
      // stored 12, both 12.0 and 12.4 match and cause no write.
      if (Scalper.Properties.Settings.Default.DOMRowsNum != (int)RowsNum)
        Scalper.Properties.Settings.Default.DOMRowsNum = (int)RowsNum;

      // Same truncation as RowsNum: a height of 18.6 is compared and stored as 18.
      if (Scalper.Properties.Settings.Default.DOMRowsHeight != (int)RowsHeight)
        Scalper.Properties.Settings.Default.DOMRowsHeight = (int)RowsHeight;

      if (Scalper.Properties.Settings.Default.DOMDisperse != Disperse)
        Scalper.Properties.Settings.Default.DOMDisperse = Disperse;

      if (Scalper.Properties.Settings.Default.DOMAlwaysShowOwnOrders != AlwaysShowOwnOrders)
        Scalper.Properties.Settings.Default.DOMAlwaysShowOwnOrders = AlwaysShowOwnOrders;

      if (Scalper.Properties.Settings.Default.DOMOnTop != OnTop)
        Scalper.Properties.Settings.Default.DOMOnTop = OnTop;

      // IndexToDockStyle runs once for the comparison and again for the assignment. For example,
      // index 2 gives Left, which is written only if the stored dock is not already Left.
      if (Scalper.Properties.Settings.Default.FlowLayoutPanelPosition != IndexToDockStyle(FlowLayoutPanelPosition))
        Scalper.Properties.Settings.Default.FlowLayoutPanelPosition = IndexToDockStyle(FlowLayoutPanelPosition);

      if (Scalper.Properties.Settings.Default.FlowLayoutPanelShowLabels != FlowLayoutPanelShowLabels)
        Scalper.Properties.Settings.Default.FlowLayoutPanelShowLabels = FlowLayoutPanelShowLabels;

      if (Scalper.Properties.Settings.Default.ShowShortName != ShowShortName)
        Scalper.Properties.Settings.Default.ShowShortName = ShowShortName;

      // Persists the whole shared settings store, including values other code has assigned to
      // Settings.Default since the last save, not only the ones written above.
      Scalper.Properties.Settings.Default.Save();
    }

    /// <summary>
    /// Преобразовать расположение FlowLayoutPanel в значение для сохранения в настройках приложения
    /// </summary>
    /// <param name="Dock">Расположение FlowLayoutPanel</param>
    /// <returns>Значение для сохранения в настройках приложения</returns>
    private int DockStyleToIndex(DockStyle Dock)
    {
      // Maps Bottom, Top, Left and Right to 0, 1, 2 and 3. Any other DockStyle keeps this initial
      // 0, the same index as Bottom, so the mapping cannot be reversed for those values.
      int result = 0;

      switch (Dock)
      {
        case DockStyle.Bottom:
          result = 0;
          break;

        case DockStyle.Top:
          result = 1;
          break;

        case DockStyle.Left:
          result = 2;
          break;

        case DockStyle.Right:
          result = 3;
          break;
      }

      return result;
    }

    /// <summary>
    /// Преобразовать значение для сохранения прочитанного из настроек приложения в расположение FlowLayoutPanel
    /// </summary>
    /// <param name="index">Значение прочитанное из настроек приложения</param>
    /// <returns>Расположение FlowLayoutPanel</returns>
    private DockStyle IndexToDockStyle(int index)
    {
      // Inverse of DockStyleToIndex for indexes 0 to 3. Any other index, such as -1 or 4, falls
      // through to this Bottom default instead of failing.
      DockStyle result = DockStyle.Bottom;

      switch (index)
      {
        case 0:
          result = DockStyle.Bottom;
          break;

        case 1:
          result = DockStyle.Top;
          break;

        case 2:
          result = DockStyle.Left;
          break;

        case 3:
          result = DockStyle.Right;
          break;
      }

      return result;
    }
  }
}
