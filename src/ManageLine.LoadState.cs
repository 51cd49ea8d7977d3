/*
 * The line editor's loading steps for a new line. ManageLine_Shown hands LoadLookupData (the
 * process) and ApplyLookupSql (the success action) to ShowLoading; they do what the inline
 * delegates of ManageLine2.ManageLine_Shown (ManageLine2.cs) do, with the same hidden strings
 * (StringDecoder.bx ids). ManageLine2 gets the productID list and semicolonSeparated that its
 * Shown reads.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PluginInterface;

namespace Pos_Move {
    public partial class ManageLine {
        private sealed partial class LoadState {
            /// <summary>
            /// Loading process: fills the product table the barcode search reads, and for a
            /// document reads the name and code that narrow the two lookups.
            /// </summary>
            public void LoadLookupData() {
                // productTable is read by the barcode search and by btSave_Click in add mode, and
                // nothing else fills it before then (ManageLine2's delegate does not load it).
                owner.LoadProducts();
                if (owner.full_id == string.Empty)
                    return;
                FormPlugin.DBRes.AddParam(new SqlParameter(StringDecoder.bx(529911270), SqlDbType.NVarChar, 200)).Value = owner.full_id;
                // The two-argument Fill names the table itself (ManageLine2 reads it under a hidden
                // name); it is the only table of this fresh DataSet.
                if (!FormPlugin.DBRes.Fill(resultSet, StringDecoder.bx(529849448)))
                    return;
                string value = resultSet.Tables[0].Rows[0][0].ToString();
                if (value == string.Empty)
                    return;
                // The first field is the name and the second the code; missing fields stay empty.
                string[] parts = value.Split(StringDecoder.bx(529911073)[0]);
                productName = parts[0];
                if (parts.Length > 1)
                    productCode = parts[1];
            }

            /// <summary>
            /// Success action: gives both lookups their SQL, narrowed by the name and code when
            /// they were found, and restricted to the source warehouse when one is chosen.
            /// </summary>
            public void ApplyLookupSql() {
                _btnEdit code = owner.beProductCode, name = owner.beProductName;
                int wh = owner.parent_form.bteFromWH._choosed_id;
                if (productName != string.Empty || productCode != string.Empty) {
                    if (wh != -1) {
                        code._sSQL = StringDecoder.bx(529849245) + FormPlugin.EscapeLikeValue(productCode) + StringDecoder.bx(529908561);
                        name._sSQL = StringDecoder.bx(529845754) + FormPlugin.EscapeLikeValue(productName) + StringDecoder.bx(529908561);
                    } else {
                        code._sSQL = StringDecoder.bx(529921051) + FormPlugin.EscapeLikeValue(productCode) + StringDecoder.bx(529908561);
                        name._sSQL = StringDecoder.bx(529920078) + FormPlugin.EscapeLikeValue(productName) + StringDecoder.bx(529908561);
                    }
                    return;
                }
                // ManageLine2 puts its (never filled, so empty) productID list between the two
                // fragments; this version has no such list.
                if (wh != -1) {
                    code._sSQL = StringDecoder.bx(529849245) + StringDecoder.bx(529911108) + StringDecoder.bx(529849057) + wh.ToString() + StringDecoder.bx(529849044);
                    name._sSQL = StringDecoder.bx(529855534) + StringDecoder.bx(529911108) + StringDecoder.bx(529849057) + wh.ToString() + StringDecoder.bx(529849044);
                } else {
                    code._sSQL = StringDecoder.bx(529914811) + StringDecoder.bx(529911108) + StringDecoder.bx(529849044);
                    name._sSQL = StringDecoder.bx(529849298) + StringDecoder.bx(529911108) + StringDecoder.bx(529849044);
                }
                code.initialize(code._sSQL);
                name.initialize(name._sSQL);
            }
        }
    }

    public partial class ManageLine2 {
        /// <summary>Product ids that narrow the lookups; nothing fills it, so it stays empty.</summary>
        List<string> productID = new List<string>();

        /// <summary>Joins the items with the separator, e.g. {"1","2"} and ";" give "1;2".</summary>
        string semicolonSeparated(List<string> items, string separator) {
            return string.Join(separator, items);
        }
    }
}
