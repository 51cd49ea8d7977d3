/*
 * Loads and shows one stock-movement document across several grids, its header fields and its
 * receipt rows, and sums line amounts and discounts. Each loader adds SqlParameters to DBRes, then
 * calls Fill into a named table of the shared Data set and binds a grid to it. AddDocumentParams
 * is shared by both detail queries and depends on full_id and StartTime, which LoadForm sets
 * first. LoadForm also wires the grid events and the warehouse picker, and disables point-of-sale
 * items when no terminal is connected.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using PluginInterface;

namespace Pos_Move {
	public partial class Manage:PluginInterface.FormPlugin {
		private void AddDocumentParams() {
			// With no document id, it sends DBNull as the id plus the start time, user, source
			// warehouse and date. With an id, only the id is sent.
			if(full_id==String.Empty) {
				DBRes.AddParam(new SqlParameter(StringLookup.bz(-69709106),SqlDbType.NVarChar)).Value=DBNull.Value;
				DBRes.AddParam(new SqlParameter(StringLookup.bz(-69699064),SqlDbType.DateTime)).Value=StartTime;
				DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711724),SqlDbType.Int)).Value=UserID;
				DBRes.AddParam(new SqlParameter(StringLookup.bz(-69711102),SqlDbType.Int)).Value=bteFromWH._choosed_id;
				DBRes.AddParam(new SqlParameter(StringLookup.bz(-69712427),SqlDbType.DateTime)).Value=deDate.EditValue;
			}
			else {
				DBRes.AddParam(new SqlParameter(StringLookup.bz(-69709106),SqlDbType.NVarChar)).Value=full_id;
			}
		}

		private void RefreshDetails() {
			// The focused handle is saved before the reload so the cursor can be restored
			// afterwards.
			int focusedRow=gvGrid.FocusedRowHandle;

			AddDocumentParams();
			DBRes.Fill(Data,StringLookup.bz(-69718237),tMainTable,CommandType.StoredProcedure);
			MainGrid.DataSource=Data.Tables[tMainTable];

			// The parameters are added again before the second Fill. That query gets the same
			// document values plus a true bit flag and fills DetailTable.
			AddDocumentParams();
			DBRes.AddParam(new SqlParameter(StringLookup.bz(-69718198),SqlDbType.Bit)).Value=true;
			DBRes.Fill(Data,StringLookup.bz(-69718237),DetailTable,CommandType.StoredProcedure);
			DetailGrid.DataSource=Data.Tables[DetailTable];

			//сонгогдсон мөрийг сэргээх
			if(focusedRow>-1) {
				// If the reload returned fewer rows, focus moves to the last row. For example, a
				// saved row 5 with only 3 rows left focuses row 2. A saved value of -1 (no focus)
				// is left alone.
				if(gvGrid.RowCount>focusedRow) {
					gvGrid.FocusedRowHandle=focusedRow;
				}
				else {
					gvGrid.FocusedRowHandle=gvGrid.RowCount-1;
				}
			}

			decimal total=0;
			decimal discount=0;
			// Values that NULL.Contains matches count as zero. For example, price 1000, quantity 2
			// and discount 50 add 2000 to the total and 100 to the discount. A row with no
			// quantity adds nothing to either.
			foreach(DataRow row in Data.Tables[tMainTable].Rows) {
				decimal price=0;
				decimal qty=0;
				decimal rowDiscount=0;
				if(!NULL.Contains(row[StringLookup.bz(-69718189)])) {
					price=Convert.ToDecimal(row[StringLookup.bz(-69718189)]);
				}
				if(!NULL.Contains(row[StringLookup.bz(-69707927)])) {
					qty=Convert.ToDecimal(row[StringLookup.bz(-69707927)]);
				}
				if(!NULL.Contains(row[StringLookup.bz(-69718161)])) {
					rowDiscount=Convert.ToDecimal(row[StringLookup.bz(-69718161)]);
				}
				total+=qty*price;
				discount+=qty*rowDiscount;
			}
			TotalAmount.Value=total;
			DiscountAmount.Value=discount;
		}

		private void RefreshNdJor() {
			// PostEditor commits any pending cell edit in GridReceiptRows before the table is
			// refilled.
			GridReceiptRows.PostEditor();
			DBRes.AddParam(new SqlParameter(StringLookup.bz(-69709106),SqlDbType.VarChar,20)).Value=full_id;
			DBRes.Fill(Data,StringLookup.bz(-69718152),NdJorTable,CommandType.StoredProcedure);
			NdJorGrid.DataSource=Data.Tables[NdJorTable];
		}

		private void RefreshLookUp() {
			DBRes.AddParam(new SqlParameter(StringLookup.bz(-69709106),SqlDbType.VarChar,20)).Value=full_id;
			DBRes.Fill(Data,StringLookup.bz(-69718381),LookUpTable,CommandType.StoredProcedure);
			LookUpSource.DataSource=Data.Tables[LookUpTable];
		}

		private void LoadHeaderInfo() {
			string headerTable=StringLookup.bz(-69718447);
			DBRes.AddParam(new SqlParameter(StringLookup.bz(-69709106),SqlDbType.NVarChar,50)).Value=full_id;
			DBRes.Fill(Data,StringLookup.bz(-69718328),headerTable);
			// When the query returns no header row, the header controls keep their current values.
			if(Data.Tables[headerTable].Rows.Count==0) {
				return;
			}
			string separator=StringLookup.bz(-69719680);
			DataRow header=Data.Tables[headerTable].Rows[0];
			tbJorNumber.EditValue=header[StringLookup.bz(-69718431)];
			// Each combined field joins two trimmed column values with the separator.
			MemoAddress.EditValue=header[StringLookup.bz(-69718416)].ToString().Trim()+separator+header[StringLookup.bz(-69719649)].ToString().Trim();
			TextAddrFrom.EditValue=header[StringLookup.bz(-69719633)].ToString().Trim()+separator+header[StringLookup.bz(-69719629)].ToString().Trim();
			TextAddrTo.EditValue=header[StringLookup.bz(-69719610)].ToString().Trim()+separator+header[StringLookup.bz(-69719596)].ToString().Trim();
			TextCode.EditValue=header[StringLookup.bz(-69719559)];
			TextStatus.EditValue=header[StringLookup.bz(-69719795)];
			TextRef.EditValue=header[StringLookup.bz(-69719788)];
			TextNote.EditValue=header[StringLookup.bz(-69719748)];
		}

		private void RefreshSide() {
			DBRes.AddParam(new SqlParameter(StringLookup.bz(-69709106),SqlDbType.NVarChar,50)).Value=full_id;
			DBRes.Fill(Data,StringLookup.bz(-69719731),SideTable);
			SideGrid.DataSource=Data.Tables[SideTable];
		}

		private void ConfigureColumns() {
			string prefix=StringLookup.bz(-69719223);
			foreach(DevExpress.XtraGrid.Columns.GridColumn column in gvGrid.Columns) {
				// The test compares only the first nine characters, so it matches only when prefix
				// is nine characters long. Every matching column is hidden before the captions are
				// applied.
				if(column.FieldName.Length>9 && column.FieldName.Substring(0,9)==prefix) {
					column.Visible=false;
				}
			}

			string captionTable=StringLookup.bz(-69719349);
			DBRes.Fill(Data,StringLookup.bz(-69719207),captionTable);
			// With no caption rows, the whole bandArchive band is hidden.
			if(Data.Tables[captionTable].Rows.Count==0) {
				bandArchive.Visible=false;
			}
			// Caption row i names column prefix+(i+1) and shows it at position i. For example, two
			// rows show prefix1 and prefix2 at positions 0 and 1. Each row needs a matching
			// numbered column in gvGrid.
			for(int i=0;i<Data.Tables[captionTable].Rows.Count;i++) {
				string fieldName=prefix+(i+1).ToString();
				gvGrid.Columns[fieldName].Caption=Data.Tables[captionTable].Rows[i][StringLookup.bz(-69707940)].ToString();
				gvGrid.Columns[fieldName].VisibleIndex=i;
			}
		}

		private void LoadForm(object sender,EventArgs e) {
			// StartTime is set first because AddDocumentParams sends it when the document has no
			// id.
			StartTime=DateTime.Now;
			if(paramList!=null && paramList.Length >0) {
				// resultList starts as { -1, false }. The first parameter becomes full_id. The
				// second sets KeepOpen, but only when an id was given.
				resultList=new object[] { -1,false};
				SetPermissionVars();
				if(!NULL.Contains( paramList[0]) ) {
					full_id=paramList[0].ToString();
				}
				if(full_id!=String.Empty && paramList.Length>1 &&  !NULL.Contains( paramList[1]) ) {
					KeepOpen=Convert.ToBoolean( paramList[1]);
				}
			}

			#region siray painter
			// The panel is stretched over the whole form and brought to the front. The label is
			// then centred within it.
			LoadingPanel.BackColor=System.Drawing.Color.LightGreen;
			LoadingPanel.Left=0;
			LoadingPanel.Top=0;
			LoadingPanel.Width=this.Width;
			LoadingPanel.Height=this.Height;

			Label lb=new Label();
			lb.Text=GetPhrase(20202289);
			lb.Parent=LoadingPanel;
			lb.Top=( LoadingPanel.Height-lb.Height)/2;
			lb.Left=( LoadingPanel.Width-lb.Width)/2;
			LoadingPanel.Parent=this;
			LoadingPanel.BringToFront();
			#endregion

			//меню дурласан зүйлүүд
			#region buttoniy zurguud
			//товчин зурагнууд
			BtnReceiptDetails.Image=((System.Drawing.Image)(_static.rm.GetObject("btnClose.Image")));
			BtnPrintBill.Image=((System.Drawing.Image)(_static.rm.GetObject("btnSaveAndNew.Image")));
			BtnConfirm.Image=((System.Drawing.Image)(_static.rm.GetObject("btnRunEbarimt.Image")));
			BtnSaveAndClose.Image=((System.Drawing.Image)(_static.rm.GetObject("btnOpen.Image")));
			BtnReprintBarimt.Image=((System.Drawing.Image)(_static.rm.GetObject("btnOpen.Image")));
			//цэсний зурагнууд
			BarItemFillFromReceipt.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miPrint.Glyph")));
			BarItemEditLine.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miSave.Glyph")));
			BarItemImportBag.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miNew.Glyph")));
			BarItemAddLine.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miPreview.Glyph")));
			BarItemDeleteLine.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miReload.Glyph")));
			BarItemBarimt.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miAddRow.Glyph")));
			BarItemVoidReceipt.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miNew.Glyph")));

			MenuPrintSlip.Image =((System.Drawing.Image)(_static.rm.GetObject("miEMDView.Image")));
			BarItemPrintSlip.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miEMDView.Image")));

			BtnVoidDigipay.Image=((System.Drawing.Image)(_static.rm.GetObject("miNew.Glyph")));
			BtnPrintDigipay.Image=((System.Drawing.Image)(_static.rm.GetObject("miEMDView.Image")));
			BtnInvoice.Image=((System.Drawing.Image)(_static.rm.GetObject("miEMDView.Image")));
			BarItemInvoiceA5.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miEMDView.Image")));
			BarItemInvoiceSmall.Glyph =((System.Drawing.Image)(_static.rm.GetObject("miEMDView.Image")));
			BarItemImportExcel.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miEMDView.Image")));
			BarItemPaperSize.Glyph=((System.Drawing.Image)(_static.rm.GetObject("miEMDView.Image")));
            #endregion

			//агуулхын дугаар сонгох
			bteFromWH._moduleName= "W_STORE"; //модул код - required
			// The picker runs __wh_secure_info for the current UserID, so the listed warehouses
			// depend on that user.
			bteFromWH._sSQL="EXEC __wh_secure_info "+ UserID.ToString()+",'W_STORE','%%' "; //хайлтын бол нөхцөл оруулна.
			bteFromWH._sViewValue="ViewValue";

			//агуулах өөрчлөгдсөн үед
			bteFromWH._topmost+=new _btnEdit.topmost(ClearTopMost);

            #region grid15_eventcellstyle
			// All three grid views share the same cell-style and copy-key handlers.
			gvGrid.RowCellStyle+=new RowCellStyleEventHandler(HighlightSelectedCells);
			gvGrid.KeyDown+=new KeyEventHandler(HandleCopyKey);

			LinesGridView.RowCellStyle+=new RowCellStyleEventHandler(HighlightSelectedCells);
			LinesGridView.KeyDown+=new KeyEventHandler(HandleCopyKey);

			DigipayGridView.RowCellStyle+=new RowCellStyleEventHandler(HighlightSelectedCells);
			DigipayGridView.KeyDown+=new KeyEventHandler(HandleCopyKey);

			#endregion

			// Without a connected terminal, both point-of-sale bar items stay disabled for the
			// life of the form.
			if(!DefaultSettings.IsEPosConnected ) {
				BarItemVoidReceipt.Enabled=false;
				BarItemPrintSlip.Enabled=false;
			}
			
            pageHeaderInfo.PageVisible=false;
		}
	}
}
