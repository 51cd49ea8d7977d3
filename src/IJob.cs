/*
 * Defines an internal contract whose implementers expose one parameterless Run method returning
 * nothing.
 */
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;
using DevExpress.XtraPrinting;
using System.Data.SqlClient;
using PluginForms;
using PluginInterface;
using EBarimt_Staffs;
using EMD_Staffs;

internal interface IJob
{
    void Run();
}
