/*
 * A page that, on its first load, checks the logged-in user's menu access and redirects when the
 * check returns 0. Its download button fills ten rows of the second sheet of an xlsx template and
 * streams the workbook to the browser as a file attachment.
 */
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.POIFS.FileSystem;
using NPOI.SS.Formula;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Sample2XLS : System.Web.UI.Page
{
    public T FindControl<T>(string id) where T : Control
    {
        return FindControl<T>(Page, id);
    }

    /// <summary>
    /// Depth-first search of the control tree for a control of type T whose ID matches
    /// case-insensitively. It returns the first match found, or null if there is none.
    /// </summary>
    public static T FindControl<T>(Control startingControl, string id) where T : Control
    {
        T ctl = null;
        int intControlCount = startingControl.Controls.Count;
        if (intControlCount > 0)
        {
            for (int i = 0; i < intControlCount; i++)
            {
                Control ctlChild = startingControl.Controls[i];
                if (ctlChild is T)
                {
                    ctl = startingControl.Controls[i] as T;
                    if (String.Compare(id, ctl.ID, true) == 0)
                    {
                        return ctl;
                    }
                    else
                    {
                        ctl = null;
                    }
                }
                // A child of type T whose ID did not match has reset ctl to null, so its own
                // children are still searched.
                if (ctl == null)
                {
                    ctl = FindControl<T>(ctlChild, id);
                    if (ctl != null)
                    {
                        break;
                    }
                }
            }
        }
        return ctl;
    }
    public void showAlert(string mesg)
    {
        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(),
           "ALERT", "alert('" + mesg + "');", true);
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        mainlib.mainfunc cMain = new mainlib.mainfunc();
        // The check runs only on the first request, not on postbacks.
        if (!Page.IsPostBack)
        {
            if (cMain.CheckUserMenu(Session["LoginUserId"]?.ToString(), Request.QueryString["Sel"]) == 0)
            {
                Response.Redirect("MainPage.aspx?Sel=Sample2XLS");//1.檢查
            }
        }
    }
    private int CONST_SUCCEED = 0;
    private int CONST_FAILURE = 1;
    private string CONST_L1 = "1";
    private string CONST_L2 = "2";
    private string CONST_L3 = "3";


    //下載
    protected void ASPxButton1_Click(object sender, EventArgs e)
    {
        string serverPath = Server.MapPath("./downloadstuff/template/exportSample.xlsx");
        FileStream file = new FileStream(serverPath, FileMode.Open, FileAccess.Read);
        IWorkbook workbook = new XSSFWorkbook(file);//xlsx
        int rowidx;
        // The sheet index is zero-based, so 1 is the template's second sheet.
        ISheet sheet = workbook.GetSheetAt(1);
        // Rows 3 to 12 are zero-based, so they are Excel rows 4 to 13. The template must already
        // contain these rows and cells A, D and G, or GetRow or GetCell returns null.
        for (rowidx = 3; rowidx < (3+10); rowidx++)
        {
            sheet.GetRow(rowidx).GetCell(0).SetCellValue(string.Format("ABC({0})", rowidx));
            sheet.GetRow(rowidx).GetCell(3).SetCellValue(100);
            sheet.GetRow(rowidx).GetCell(6).SetCellValue(200);
        }
        // Makes Excel recalculate formulas on open, so formulas that depend on the new values show
        // current results.
        sheet.ForceFormulaRecalculation = true;
 
        string repNameFull = "Rpt.xlsx";
        Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(repNameFull, System.Text.Encoding.UTF8));
        workbook.Write(Response.OutputStream);
        Response.End();
        showAlert("ASPxButton1_Click");
    }
}
