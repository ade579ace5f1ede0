namespace Obsalin
{
    public partial class FrmBuysellzambiaCom : FrmWithCallBack
    {
    }
}
