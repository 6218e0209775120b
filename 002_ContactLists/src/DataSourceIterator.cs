/*
 * Wraps one contact data source (a CSV file, an Excel workbook, a WAB file, or a recordset
 * imported through DataConverter) so it can be walked with foreach. Open picks a reader by the
 * source's dsFormat, keeps the opened resource in a field and builds an Enumerator over it.
 * GetEnumerator hands out that stored Enumerator. Close releases the resource matching the format
 * recorded by Open, so Open must run before enumerating or closing. For Excel, the thread culture
 * is switched to en-US in Open and restored in Close.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ContactLists
{
    public class DataSourceIterator : IEnumerable
    {
        /// <summary>
        /// Built by Open and returned as the same instance by each GetEnumerator call; it is null
        /// until Open assigns it.
        /// </summary>
        private Enumerator enumerator;

        /// <summary>
        /// Remembered from Open because Close switches on its dsFormat to decide what to release.
        /// </summary>
        private DataConversion.DataSource dataSource;
        private System.IO.StreamReader streamReader;
        private Excel._Application excelApplication;
        private Excel.Workbook excelWorkbook;
        private ADODB.Recordset rs;
        private WABHelper.WABAccess wab;
        /// <summary>
        /// Culture in effect before Open switched to en-US for Excel, kept so Close can put it
        /// back.
        /// </summary>
        private System.Globalization.CultureInfo CultInfo;

        public DataSourceIterator()
        {
            enumerator = null;
            dataSource = null;
        }

        public void Open(DataConversion.DataSource dataSource)
        {
            this.dataSource = dataSource;

            // Each branch stores what it opens in its own field, which is the field Close later
            // releases for the same format.
            switch (dataSource.dsFormat)
            {
                case DataConversion.DataSourceFormat.CSV:
                    streamReader = 
                        new System.IO.StreamReader(dataSource.Name);
                    enumerator = new Enumerator(dataSource, streamReader);
                    break;
                case DataConversion.DataSourceFormat.XL:

                    // Switch the current culture to English while Excel is in use
                    CultInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = 
                        System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

                    excelApplication = new Excel.ApplicationClass();
                    Excel.Workbooks excelWorkbooks = excelApplication.Workbooks;
                    // The third argument true opens the workbook read-only, and Missing.Value
                    // leaves the other optional parameters at their defaults.
                    excelWorkbook = excelWorkbooks.Open(dataSource.Name,
                        System.Reflection.Missing.Value, true,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    Excel.Sheets excelSheets = excelWorkbook.Worksheets;
                    Excel.Worksheet excelWorksheet = 
                        (Excel.Worksheet)excelSheets.get_Item(1);
                    // Strips brackets from the table name, so "[Contacts]" is matched against the
                    // sheet name "Contacts".
                    string sheetName = 
                        dataSource.TableName.Replace("[", "").Replace("]", "");
                    int count = excelSheets.Count;
                    // Sheets are numbered from 1. If no name matches, the loop ends with the last
                    // sheet selected.
                    for (int i = 1; i <= count; i ++)
                    {
                        excelWorksheet = 
                            (Excel.Worksheet)excelSheets.get_Item(i);
                        if ( excelWorksheet.Name.Equals(sheetName) ) break;
                    }
                    enumerator = new Enumerator(dataSource, excelWorksheet);
                    break;
                case DataConversion.DataSourceFormat.WAB:
                    wab = new WABHelper.WABAccess();
                    wab.Open(dataSource.Name);
                    enumerator = new Enumerator(dataSource, wab);
                    break;
                case DataConversion.DataSourceFormat.Outlook:
                    break;
                default:
                    DataConversion.DataConverter dc = 
                        new DataConversion.DataConverter();
                    try
                    {
                        // A non-empty CommandText is passed as the query; otherwise the
                        // one-argument overload imports the source directly.
                        if (dataSource.CommandText != null &&
                            dataSource.CommandText != null &&
                            dataSource.CommandText.Length > 0)
                        {
                            rs = dc.ImportRecordset(dataSource,
                                dataSource.CommandText);
                        }
                        else
                        {
                            rs = dc.ImportRecordset(dataSource);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The original message is shown to the user here and then replaced by a
                        // generic exception, so the caller only learns that Open failed.
                        MessageBox.Show(ex.Message, "Database error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw new ApplicationException(
                            "Error in Open function");
                    }
                    enumerator = new Enumerator(dataSource, rs);
                    break;
            }
        }
        public void Close()
        {
            try
            {
                switch (dataSource.dsFormat)
                {
                    case DataConversion.DataSourceFormat.CSV:
                        streamReader.Close();
                        break;
                    case DataConversion.DataSourceFormat.XL:
                        // false closes without saving, and Quit ends the Excel instance created in
                        // Open.
                        excelWorkbook.Close(false,
                            dataSource.Name, System.Reflection.Missing.Value);
                        excelApplication.Quit();
                        // Restore the original culture
                        System.Threading.Thread.CurrentThread.CurrentCulture = CultInfo;
                        break;
                    case DataConversion.DataSourceFormat.WAB:
                        wab.Close();
                        break;
                    default:
                        Common.Tools.Close(rs);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures while releasing are reported through Alert instead of propagating to
                // the caller.
                Common.ExMgr.Alert(ex);
            }
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Returns the enumerator from the last Open, or null if Open has not assigned one.
            return enumerator;
        }
    }
}
