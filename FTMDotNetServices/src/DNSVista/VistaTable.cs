/*
 * Wraps one VistaDB table as an Objective-C object, so native callers can define, open, navigate,
 * read, write, index and reshape the table through bridged messages. Init must come first: it
 * binds the database handle and table name and creates the empty column list that
 * AddColumnDescription fills and Create consumes. Create or Open then sets the shared _table
 * handle that almost every other method works through. The column-changing methods and Rename
 * close that handle, alter the table and reopen it. Dates cross the bridge either as VistaDB
 * DateTime values or packed into a 32-bit integer by IntegerFromNSDate and DateFromIntegerValue,
 * and most methods log exceptions and return a neutral value instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Selnebex;
using Selnebex.Foundation;

using VistaDB;
using VistaDB.DDA;

//--------------------------------------------------------------------------
namespace DNSVista
{
//--------------------------------------------------------------------------
    [ObjectiveCClass]
    public class VistaTable : NSObject
    {
        /// <summary>
        /// Upper bound for NVarChar column lengths. AddColumnDescription, CreateColumn and
        /// InsertColumn clamp larger requests to it, so asking for 10000 gives 8192, while 500 or
        /// any length for another type passes through unchanged.
        /// </summary>
        private const int kMaxVarCharSize = 8192;
        /// <summary>
        /// Code page passed with every column added by Create, CreateColumn and InsertColumn.
        /// </summary>
        private const int kDefaultCodePage = 65001;

        /// <summary>
        /// Database handle taken from the VistaDatabase passed to Init; every schema lookup, table
        /// open and AlterTable goes through it.
        /// </summary>
        private IVistaDBDatabase _database;
        private string _tableName;
        /// <summary>
        /// Open table handle that carries the cursor. It is null until Create builds a new table or
        /// Open opens an existing one, and it is replaced by a fresh handle after each schema
        /// change.
        /// </summary>
        private IVistaDBTable _table;
        /// <summary>
        /// Column descriptions queued by AddColumnDescription, in call order, for Create to turn
        /// into the new table's columns; the list is created only in Init.
        /// </summary>
        private IList<VistaColumnDescription> _schema;

        /// <summary>
        /// Class handle used to send init and dealloc to the superclass.
        /// </summary>
        private static readonly Class VistaTableClass = Class.Get(typeof(VistaTable));
        /// <summary>
        /// Epoch of the packed integer date format: days are counted from this midnight.
        /// </summary>
        private static DateTime start = new DateTime(2000, 1, 1);

        // private helper class providing basic information about the table's structure
        internal class VistaColumnDescription {
            /// <summary>
            /// One queued column: its name, VistaDB type and maximum length, already clamped when
            /// the type is NVarChar.
            /// </summary>
            public string _name;
            public VistaDBType _type;
            public int _maxLen;

            public VistaColumnDescription() { }
        }

	    //--------------------------------------------------------------------------
        public VistaTable(IntPtr nativePointer) : base(nativePointer)
	    {
		    // Both constructors leave the state empty, and nothing is usable until Init binds a
		    // database and name.
		    _database = null;
		    _tableName = null;
		    _table = null;
	    }
	    //--------------------------------------------------------------------------
        public VistaTable()
	    {
    		_database = null;
		    _tableName = null;
		    _table = null;   
	    }
	    // - (id)initWithBase:(VistaDatabase *)base andName:(NSString *) name;
        [ObjectiveCMessage("initWithBase:andName:")]
        public Id Init (VistaDatabase db, NSString nsName)
	    {
            // The superclass init supplies the native object before any field is set, and the
            // method returns this so the Objective-C caller receives the initialized instance. The
            // table name is read from the NSString's UTF-8 C string.
            base.NativePointer = base.SendMessageSuper<IntPtr>(VistaTableClass, "init");
            _database = db.Database;

            _tableName = Marshal.PtrToStringAuto(nsName.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));

            _schema = new List<VistaColumnDescription>();
            return this;
        }
	    //- (void) dealloc;
        [ObjectiveCMessage("dealloc")]
        public override void Dealloc ()
	    {
		    // The table handle is closed and disposed before the references are dropped. A failure
		    // here is only logged, so teardown still reaches the superclass dealloc.
		    if (_table != null) {
                try {
                    _table.Close();
                    ((IDisposable)_table).Dispose();
                } catch (Exception e) {
                    FTMDotNetServices.DNSLogger.Log(" Exception: {0}", e.Message);
                }
            }

		    _database = null;
		    _tableName = null;
		    _table = null;
		    _schema = null;
		    
            // Superclass dealloc runs last, after all managed state has been released.
            base.SendMessageSuper(VistaTableClass, "dealloc");
        }

// --- DATABASE MANIPULATION METHODS:
	    //- (void) create
	    [ObjectiveCMessage("create")]
	    public void Create () {
            try {
                // An existing table is left untouched and only logged. In that case _table stays
                // unset, and the caller has to use Open to get a handle.
                if (_database.ContainsTable(_tableName)) {
			        FTMDotNetServices.DNSLogger.Log(" Table {0} already exists in the database.", _tableName);
		        } else {
			        IVistaDBTableSchema tblSchema = _database.NewTable(_tableName);
			        foreach (VistaColumnDescription c in _schema) {
                        // Columns are created in the order they were queued, each with its queued
                        // type and length.
                        tblSchema.AddColumn(c._name, c._type, c._maxLen, kDefaultCodePage);
                        // The second flag is false only for a column named exactly "ID"
                        // (case-sensitive comparison) and true for every other column; the next
                        // three flags are false and both strings are null.
                        tblSchema.DefineColumnAttributes(c._name, c._name != "ID", false, false, false, null, null);
                    }
                    // CreateTable returns an open handle, so after a successful Create the new
                    // table can be written without calling Open.
                    _table = _database.CreateTable(tblSchema, false, false);
                }
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception: {0}", e.Message);
            }
        }

	    //- (void) open:(BOOL)readOnly
	    [ObjectiveCMessage("open:")]
	    public void Open (bool readOnly) {
            try {
                // readOnly chooses the access mode. First then puts the cursor on the first row,
                // or at end of table when the table is empty.
                _table = _database.OpenTable(_tableName, false, readOnly);
                _table.First();
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception: {0}", e.Message);
            }
        }

	    //- (void) close
	    [ObjectiveCMessage("close")]
	    public void Close () {
            try {
                // The field keeps the closed handle; Open replaces it with a new one.
                _table.Close();
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception in Close(): {0}", e.Message);
            }
        }

	    //- (NSString*) tableName
	    [ObjectiveCMessage("tableName")]
	    public NSString TableName () {
            return (NSString)_tableName;
        }
	    //- (NSInteger) recordCount
	    [ObjectiveCMessage("recordCount")]
	    public long RecordCount () {
	        long rows = 0;
		    // Without an open handle the count is 0 rather than an error.
		    if (_table != null)
			    rows = _table.RowCount;
		    return rows;
        }

	    //- (NSInteger) idForTable
	    [ObjectiveCMessage("idForTable")]
	    public long GetFreeID () {
            long freeID = 0;
            try {
                // Column 0 is taken as the integer ID column. If an index with this derived name
                // exists, only the first and last rows in index order are read; otherwise every
                // row is scanned.
                string indexName = _tableName + "_ID_IDX";

                IVistaDBTableSchema currTblSchema = _database.TableSchema(_tableName);
                IVistaDBIndexList indexList = currTblSchema.Indexes;
                if (indexList[indexName] != null) {
                    // Switching the active index and clearing the filter are not undone, so the
                    // caller's active index, filter and cursor position are all changed
                    // afterwards.
                    _table.ActiveIndex = indexName;
                    _table.ResetFilter();
                    _table.First();
                    if (!_table.EndOfTable) {
                        // Absolute values at both ends are compared, so a negative key at either
                        // end still counts. With -9 first and 4 last in index order, freeID
                        // becomes 9 and the result is 10.
                        freeID = Math.Abs((int)_table.Get(0).Value);
                        _table.Last();
                        if (!_table.EndOfTable)
                            freeID = Math.Max(freeID, Math.Abs((int)_table.Get(0).Value));
                    }
                } else {
                    _table.ResetFilter();
			        _table.First();
			        while (!_table.EndOfTable) {
                        // The full scan keeps the largest absolute ID. For IDs 3, 7 and 5 the
                        // maximum is 7, and the method returns 8.
                        freeID = Math.Max(freeID, Math.Abs((int)_table.Get(0).Value));
				        _table.Next();
                    }
                }

                // One past the largest ID in use; an empty table leaves freeID at 0 and yields 1.
                freeID += 1;
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception: {0}", e.Message);
                // 0 reports the failure: a found ID is at least 1, and a partial scan may give one in use.
                freeID = 0;
            }

            return freeID;
        }

	    //- (BOOL) first
	    [ObjectiveCMessage("first")]
	    public bool First () {
            try {
                // Failures are logged, and the result comes from the handle's end-of-table flag
                // after the move.
                _table.First();
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception in First(): {0}", e.Message);
            }

            // True when the cursor sits on a row, so a caller can call First and then repeat Next
            // until either returns false.
            return !_table.EndOfTable;
        }
	    //- (BOOL) last
	    [ObjectiveCMessage("last")]
	    public bool Last () {
            try {
                _table.Last();
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception in Last(): {0}", e.Message);
            }

            return !_table.EndOfTable;
        }
	    //- (BOOL) next
	    [ObjectiveCMessage("next")]
	    public bool Next () {
            try {
                _table.Next();
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception in Next(): {0}", e.Message);
            }

            return !_table.EndOfTable;
        }

	    //--------------------------------------------------------------------------
	    //- (void) addColumnDescription:(NSString *)name type:(NSInteger)type maxLen:(NSInteger)maxLen
	    [ObjectiveCMessage("addColumnDescription:type:maxLen:")]
	    public void AddColumnDescription (NSString nsName, int type, int maxLen) {
            VistaColumnDescription desc = new VistaColumnDescription();
            
            // The name is converted through UTF-8, and the type is the raw numeric VistaDBType
            // value sent by the caller.
            desc._name = Marshal.PtrToStringAuto(nsName.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));
		    desc._type = (VistaDBType)type;
		    desc._maxLen = maxLen;

		    // Only NVarChar lengths are clamped; every other type keeps the requested length.
		    if (desc._type == VistaDBType.NVarChar && desc._maxLen > kMaxVarCharSize) {
			    desc._maxLen = VistaTable.kMaxVarCharSize;		// Prevent Data Object exception.
            }

		    // Appends at the end, so columns are created in the order described. The list only
		    // affects a later Create and does nothing to a table that already exists.
		    _schema.Insert(_schema.Count, desc);
	    }

	    //--------------------------------------------------------------------------
	    //- (BOOL) createColumn:(NSString*)name type:(NSInteger)type maxLen:(NSInteger)maxLen
	    [ObjectiveCMessage("createColumn:type:maxLen:")]
	    public bool CreateColumn (NSString nsName, int type, int maxLen) {
		    bool retval = true;
		    try {
			    // Every column change follows the same pattern: close the handle, load the current
			    // schema, edit it, apply it with AlterTable, then reopen the table read-write,
			    // whatever mode Open used before. No active index, filter or scope is reapplied to
			    // the new handle.
			    _table.Close();

                string columnName = (string)nsName;

                IVistaDBTableSchema tblSchema = _database.TableSchema(_tableName);
                VistaDBType colType = (VistaDBType)type;
                if (colType == VistaDBType.NVarChar && maxLen > VistaTable.kMaxVarCharSize)
				    maxLen = VistaTable.kMaxVarCharSize;		// Prevent Data Object exception.
                tblSchema.AddColumn(columnName, colType, maxLen, VistaTable.kDefaultCodePage);
				// The flag that Create leaves false for "ID" is set true here for every added
				// column.
				tblSchema.DefineColumnAttributes(columnName, true, false, false, false, null, null);
				_database.AlterTable(_tableName, tblSchema);

                // If any step above throws, false is returned and the table is not reopened, so
                // _table still refers to the closed handle.
                _table = _database.OpenTable(_tableName, false, false);
		    }
		    catch (Exception e) {
			    FTMDotNetServices.DNSLogger.Log(" Exception: {0}", e.Message);
			    retval = false;
		    }
		    return retval;
	    }

	    //- (BOOL) insertColumn:(NSString*)nsColumnName atIndex:(int) columnIndex withType:(NSInteger)dataType maxLen:(NSInteger)dataMaxLength
	    [ObjectiveCMessage("insertColumn:atIndex:withType:maxLen:")]
	    public bool InsertColumn(NSString nsColumnName, int columnIndex, int dataType, int dataMaxLength) {
		    bool retval = true;
		    try {
			    _table.Close();

                string columnName = (string)nsColumnName;
    
                IVistaDBTableSchema tblSchema = _database.TableSchema(_tableName);

                VistaDBType colType = (VistaDBType)dataType;
                if (colType == VistaDBType.NVarChar && dataMaxLength > VistaTable.kMaxVarCharSize)
				    dataMaxLength = VistaTable.kMaxVarCharSize;		// Prevent Data Object exception.
                tblSchema.AddColumn(columnName, colType, dataMaxLength, VistaTable.kDefaultCodePage);
				tblSchema.DefineColumnAttributes(columnName, true, false, false, false, null, null);
				// Moving the column to columnIndex in the same schema object means that the add
				// and the reorder are applied by a single AlterTable.
				tblSchema.AlterColumnOrder(columnName, columnIndex);
				_database.AlterTable(_tableName, tblSchema);

                _table = _database.OpenTable(_tableName, false, false);
            }
		    catch (Exception e) {
			    FTMDotNetServices.DNSLogger.Log(" Exception in VistaTable.InsertColumn: {0}", e.Message);
			    retval = false;
		    }
		    return retval;
	    }

	    //- (BOOL) dropColumns:(NSArray*)columns
	    [ObjectiveCMessage("dropColumns:")]
	    public bool DropColumns(NSArray columns) {
		    bool retval = true;
		    try {
			    _table.Close();

                IVistaDBTableSchema tblSchema = _database.TableSchema(_tableName);
			    // All drops are collected in one schema and applied together. If any DropColumn
			    // throws, AlterTable is never reached and none of the listed columns are dropped.
			    foreach (NSString s in columns.GetEnumerator<NSString>()) {
                    string columnName = (string)s;
                    tblSchema.DropColumn(columnName);
                }
                _database.AlterTable(_tableName, tblSchema);
			
                _table = _database.OpenTable(_tableName, false, false);
            }
		    catch (Exception e) {
			    FTMDotNetServices.DNSLogger.Log(" Exception in VistaTable.DropColumns: {0}", e.Message);
			    retval = false;
		    }
		    return retval;
	    }

	    //- (BOOL) isColumnExists:(NSString*)name
	    [ObjectiveCMessage("isColumnExists:")]
	    public bool IsColumnExists (NSString nsName) {
		    bool retval = false;
		    string columnName = null;
		    try {
			    columnName = Marshal.PtrToStringAuto(nsName.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));
			    IVistaDBTableSchema tblSchema = _database.TableSchema(_tableName);
			    // False is returned both when the column is absent and when the lookup throws.
			    retval = tblSchema[columnName] != null;
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception in IsColumnExists({0}): {1}", columnName, e.Message);
            }

            return retval;
        }

        //- (NSInteger) typeOfColumn:(NSString*)name
        [ObjectiveCMessage("typeOfColumn:")]
        public int GetColumnType(NSString nsName) {
            int columnType = -1;
            try {
    	        string columnName = Marshal.PtrToStringAuto(nsName.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));
                IVistaDBTableSchema tblSchema = _database.TableSchema(_tableName);
		        // The schema entry is read as an IVistaDBValue to get its Type. A missing column
		        // or any failure leaves -1, and other results use the same numbering that
		        // AddColumnDescription accepts as a type.
		        columnType = (int)((IVistaDBValue)tblSchema[columnName]).Type;
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception in GetColumnType(): {0}", e.Message);
            }

            return columnType;
        }

	    //- (BOOL) insert
	    [ObjectiveCMessage("insert")]
	    public bool Insert () {
		    bool retval = true;
		    try {
			    // Insert starts a new row. The Put methods then set its fields by index, and Post
			    // stores it.
			    _table.Insert();
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in Insert(): {0}", e.Message);
                retval = false;
            }
            return retval;
        }

	    //- (BOOL) post
	    [ObjectiveCMessage("post")]
	    public bool Post () {
		    bool retval = true;
		    try {
			    // Post is where a new or changed row is written. The Put methods only log their
			    // failures, so this return value is the caller's one success signal.
			    _table.Post();
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in Post(): {0}", e.Message);
                retval = false;
            }
            return retval;
        }
        //--------------------------------------------------------------------------
	    //- (id) objectFromFieldAtIndex:(int) columnIndex;
        [ObjectiveCMessage("objectFromFieldAtIndex:")]
        public NSObject ObjectFromFieldAtIndex (int columnIndex) {
            NSObject retValue = null;

            try {
		        // Null when the field is null, has an unmapped type or cannot be read.
		        retValue = ObjectFromDBValue(_table.Get(columnIndex));
            }
		    catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in ObjectFromFieldAtIndex(), table = {0}, field = {1} : {2}", _tableName, columnIndex, e.Message);
            }
		    return retValue;
	    }
	    //- (int) intFromIntFieldAtIndex:(int) columnIndex;
        [ObjectiveCMessage("intFromIntFieldAtIndex:")]
        public int IntFromIntFieldAtIndex (int columnIndex) {
            int retValue = 0;
            try {
		        // 0 for a null field, a non-Int field or a read failure, so 0 alone does not tell
		        // these cases apart.
		        retValue = IntFromDBValue(_table.Get(columnIndex));
	        }
		    catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in intFromIntFieldAtIndex(), table = {0}, field = {1} : {2}", _tableName, columnIndex, e.Message);
            }
		    return retValue;
	    }
	    //- (NSDate *) dateFromIntFieldAtIndex:(int) columnIndex;
        [ObjectiveCMessage("dateFromIntFieldAtIndex:")]
        public NSDate dateFromIntFieldAtIndex (int columnIndex) {
            NSDate retValue = null;
            try {
		        // Expects an Int column holding a date packed by PutDateAsInt32; a stored 0
		        // decodes to null.
		        retValue = DateFromDBIntValue(_table.Get(columnIndex));
            }
		    catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in dateFromIntFieldAtIndex(), table = {0}, field = {1} : {2}", _tableName, columnIndex, e.Message);
            }
		    return retValue;
	    }
        //--------------------------------------------------------------------------
	    //--------------------------------------------------------------------------
	    //- (void) putString:(NSString *)value toFieldAtIndex:(int) index
	    [ObjectiveCMessage("putString:toFieldAtIndex:")]
	    public void PutString (NSString value, int index) {
            try {
                // Put methods write the field at the given column index of the current row; a
                // failure is only logged.
                _table.PutString(index, (string)value);
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in PutString(): {0}", e.Message);
            }
        }
	    //- (void) putInt32:(int)value toFieldAtIndex:(int) index
	    [ObjectiveCMessage("putInt32:toFieldAtIndex:")]
	    public void PutInt32 (int value, int index) {
            try {
                _table.PutInt32(index, value);
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in PutInt32(): {0}", e.Message);
            }
        }
	    //- (void) putDateAsInt32:(NSDate *)value toFieldAtIndex:(int) index
	    [ObjectiveCMessage("putDateAsInt32:toFieldAtIndex:")]
	    public void PutDateAsInt32 (NSDate value, int index) {
            try {
		        // A null date is stored as 0, which DateFromIntegerValue reads back as null.
		        _table.PutInt32(index, IntegerFromNSDate(value));
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in PutDateAsInt32(): {0}", e.Message);
            }
        }
	    //- (void) putDate:(NSDate *)value toFieldAtIndex:(int) index
	    [ObjectiveCMessage("putDate:toFieldAtIndex:")]
	    public void PutDate (NSDate value, int index) {
            try {
		        // Unlike PutDateAsInt32, this keeps seconds and milliseconds in a DateTime column.
		        _table.PutDateTime(index, DateTimeFromNSDate(value));
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in PutDate(): {0}", e.Message);
            }
        }
	    //- (void) putBlob:(NSData *)value toFieldAtIndex:(int) index
	    [ObjectiveCMessage("putBlob:toFieldAtIndex:")]
	    public void PutBlob (NSData value, int index) {
            try {
		        // The NSData contents are passed as one byte array.
		        _table.PutBinary(index, value.GetBuffer());
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in PutBlob(): {0}", e.Message);
            }
        }
	    //- (void) putNullToFieldAtIndex:(int) index
	    [ObjectiveCMessage("putNullToFieldAtIndex:")]
        public void PutNull (int index) {
            try {
		        _table.PutNull(index);
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in PutNull(): {0}", e.Message);
            }
        }
	    //--------------------------------------------------------------------------
	    //- (void) createIndex:(NSString *)name keyExpression:(NSString *)key primary:(BOOL)primary unique:(BOOL)unique;
	    [ObjectiveCMessage("createIndex:keyExpression:primary:unique:")]
        public void CreateIndex (NSString nsName, NSString nsKeyExpression, bool primary, bool unique) {
            string indexName = Marshal.PtrToStringAuto(nsName.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));
		    string keyExpression = Marshal.PtrToStringAuto(nsKeyExpression.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));
            try {
                // The key expression is handed to VistaDB as written, and any failure is only
                // logged.
                _table.CreateIndex(indexName, keyExpression, primary, unique);
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in CreateIndex(): {0}", e.Message);
            }
        }

	    //- (BOOL) isIndexExists:(NSString*)name
	    [ObjectiveCMessage("isIndexExists:")]
	    public bool IsIndexExists (NSString nsName) {
		    bool retval = false;

            string indexName = Marshal.PtrToStringAuto(nsName.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));
            try {
			    IVistaDBTableSchema tblSchema = _database.TableSchema(_tableName);
                IVistaDBIndexList indexList = tblSchema.Indexes;
                if (indexList[indexName] != null)
                    retval = true;
		    }
            catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in IsIndexExists(): {0}", e.Message);
            }

            return retval;
        }
	    //- (void) dropIndex:(NSString*)name
	    [ObjectiveCMessage("dropIndex:")]
	    public void DropIndex (NSString nsName) {
		    string indexName = (string)nsName;
            try {
                IVistaDBTableSchema tbleSchema = _database.TableSchema(_tableName);
                IVistaDBIndexList indexList = tbleSchema.Indexes;
                // The schema check turns dropping a missing index into a no-op instead of an
                // exception.
                if (indexList[indexName] != null)
                    _table.DropIndex(indexName);
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in DropIndex(): {0}", e.Message);
            }
        }
	    //--------------------------------------------------------------------------
	    //- (BOOL) find:(NSString*)keyEvaluationExpression usingIndex:(NSString*) indexName partialMatching:(BOOL)partialMatching softPosition:(BOOL)softPosition
	    [ObjectiveCMessage("find:usingIndex:partialMatching:softPosition:")]
	    public bool Find (NSString nsKeyEvaluationExpression, NSString nsIndexName, bool partialMatching, bool softPosition) {
		    bool retval = false;

            string keyEvaluationExpression = Marshal.PtrToStringAuto(nsKeyEvaluationExpression.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));
            string indexName = Marshal.PtrToStringAuto(nsIndexName.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));

            try {
			    // False covers both "no match" and a thrown exception. partialMatching and
			    // softPosition are passed straight to VistaDB.
			    retval = _table.Find(keyEvaluationExpression, indexName, partialMatching, softPosition);
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in Find(): {0} expr: {1} indexName {2}", e.Message, keyEvaluationExpression, indexName);
            }
            return retval;
        }

	    //--------------------------------------------------------------------------
	    //- (void) setFilter:(NSString*) filter;
	    [ObjectiveCMessage("setFilter:")]
	    public void SetFilter (NSString nsFilter) {
	        string filter = Marshal.PtrToStringAuto(nsFilter.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));
            try {
                // The filter stays on the handle until ClearFilter. GetFreeID also clears it, and
                // a schema change reopens the table without it.
                _table.SetFilter(filter, true);
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in SetFilter(): {0}", e.Message);
            }
        }
	    //- (void) clearFilter;
	    [ObjectiveCMessage("clearFilter")]
	    public void ClearFilter () {
            try {
                _table.ResetFilter();
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in ClearFilter(): {0}", e.Message);
            }
        }
	    //--------------------------------------------------------------------------
	    //- (void) setScope:(NSString *) low high:(NSString *) high
	    [ObjectiveCMessage("setScope:high:")]
	    public void SetScope (NSString low, NSString high) {
	        string lowString = Marshal.PtrToStringAuto(low.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));
	        string highString = Marshal.PtrToStringAuto(high.CStringUsingEncoding(NSStringEncoding.NSUTF8StringEncoding));
            try {
                // Limits the visible rows to keys between the two expressions until ClearScope
                // lifts the limit.
                _table.SetScope(lowString, highString);
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in SetScope(): {0}", e.Message);
            }
        }
	    //- (void) clearScope
	    [ObjectiveCMessage("clearScope")]
	    public void ClearScope () {
            try {
                _table.ResetScope();
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in ClearScope()____: {0}", e.Message);
            }
        }
	    //--------------------------------------------------------------------------
	    //- (void) setActiveIndex:(NSString*) indexName
	    [ObjectiveCMessage("setActiveIndex:")]
	    public void SetActiveIndex (NSString indexName) {
            try {
                // The chosen index then orders later First, Last and Next calls.
                _table.ActiveIndex = (string)indexName;
            }
		    catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in SetActiveIndex(): {0}", e.Message);
            }
	    }

	    //- (NSString*) activeIndex
	    [ObjectiveCMessage("activeIndex")]
	    public NSString ActiveIndex () {
            NSString indexName = null;
            try {
    		    indexName = (NSString)_table.ActiveIndex;
		    }
		    catch (Exception e) {
			    FTMDotNetServices.DNSLogger.Log(" Exception caught in ActiveIndex(): {0}", e.Message);
		    }
		    return indexName;
        }
		//--------------------------------------------------------------------------

	    //- (BOOL) isEndOfTable
	    [ObjectiveCMessage("isEndOfTable")]
	    public bool EndOfTable () {
		    bool retval = false;
		    try {
                // An exception also gives false.
                retval = _table.EndOfTable;
		    }
		    catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception in EndOfTable(): {0}", e.Message);
            }
		    return retval;
	    }

	    //- (void) deleteCurrentRow;
	    [ObjectiveCMessage("deleteCurrentRow")]
	    public void DeleteCurrentRow () {
            try {
                // Deletes the row under the cursor.
                _table.Delete();
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in DeleteCurrentRow(): {0}", e.Message);
            }
        }
        //--------------------------------------------------------------------------
	    //- (BOOL) rename:(NSString*)newName;
	    [ObjectiveCMessage("rename:")]
	    public bool Rename (NSString newName) {
		    bool retval = true;
		    try {
			    _table.Close();
			    // The schema is loaded and altered under the old name, with the new name set
			    // inside it.
			    IVistaDBTableSchema tblSchema = _database.TableSchema(_tableName);
                tblSchema.Name = (string)newName;
                _database.AlterTable(_tableName, tblSchema);
			    // The stored name changes only after AlterTable succeeds, so after a failure later
			    // calls still use the old name.
			    _tableName = (string)newName;
			    _table = _database.OpenTable(_tableName, false, false);
            }
		    catch (Exception e) {
			    FTMDotNetServices.DNSLogger.Log(" Exception in VistaTable.Rename(): {0}", e.Message);
			    retval = false;
		    }
		    return retval;
	    }
	    //--------------------------------------------------------------------------
	    //- (NSDate *) decodeDateFromIntegerValue:(NSInteger) value;
	    [ObjectiveCMessage("decodeDateFromIntegerValue:")]
        public static NSDate DateFromIntegerValue (int value) {
            NSDate aDate = null;

            try {
                // 0 is the packed form of a missing date and gives null.
                if (value == 0)
                    return null;
                unchecked {
                    // Reading the bits as unsigned makes the right shift fill with zeros, so all
                    // 20 high bits count as days even when the top bit is set.
                    UInt32 unsignedValue = (UInt32)value;
    
                    // Bits 12 to 31 hold the days since start, and bits 0 to 11 hold the minutes
                    // into the day (0 to 1439 fits under 4095). For example, 4726 is (1 << 12) +
                    // 630, so 1 day and 630 minutes give 2000-01-02 10:30.
                    int days = (int)((unsignedValue & 0xFFFFF000) >> 12);
                    int minutes = (int)(unsignedValue & 0x00000FFF);

                    // TimeSpan carries minutes beyond 59 into hours, so 630 minutes become 10:30.
                    TimeSpan span = new TimeSpan(days, 0, minutes, 0);

                    DateTime effectiveDate = start + span;

                    // The date is rebuilt from calendar fields. A decoded value always has zero
                    // seconds and milliseconds, because only minutes are stored.
                    NSDateComponents components = new NSDateComponents();
                    components.Year = effectiveDate.Year;
                    components.Month = effectiveDate.Month;
                    components.Day = effectiveDate.Day;
                    components.Hour = effectiveDate.Hour;
                    components.Minute = effectiveDate.Minute;
                    components.Second = effectiveDate.Second;
                    int millesecond = effectiveDate.Millisecond;

                    NSCalendar calendar = new NSCalendar(NSLocale.NSGregorianCalendar);
                    // The fractional seconds are added to the date built from the components. The
                    // returned date is autoreleased, while the components and calendar created
                    // here are released.
                    aDate = new NSDate((double)millesecond / 1000.0, calendar.DateFromComponents(components));
                    aDate.Autorelease();
                    components.Release();
                    calendar.Release();
                }
            }
		    catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in DateFromIntegerValue(): {0}", e.Message);
            }

            return aDate;
        }

        //- (NSDate *) dateFromDBIntValue:(IVistaDBValue*)value;
        NSDate DateFromDBIntValue (IVistaDBValue value) {
            NSDate dateValue = null;
            try {
                // The field is unboxed as an int; a value that is not a boxed int throws, which is
                // logged and gives null.
                dateValue = DateFromIntegerValue((int)value.Value);
            } catch (Exception e) {
                FTMDotNetServices.DNSLogger.Log(" Exception caught in DateFromDBIntValue(): {0}", e.Message);
            }

            return dateValue;
        }

        //- (int) intFromDBValue:(IVistaDBValue*)value;
        int IntFromDBValue (IVistaDBValue value) {
            int intValue = 0;

		    // Only a non-null Int field is read; everything else gives 0.
		    if (value != null && !value.IsNull && value.Type == VistaDBType.Int) {
			    intValue = (int)value.Value;
		    }

            return intValue;
        }

        //- (id) objectFromDBValue:(IVistaDBValue*)value
        NSObject ObjectFromDBValue (IVistaDBValue value) {
            NSObject anObject = null;

		    if (value != null && !value.IsNull) {
			    VistaDBType type = value.Type;
			    switch (type) {
            	    // The DateTime is carried across field by field through Gregorian components,
            	    // with the milliseconds added as a fraction of a second.
            	    case VistaDBType.DateTime: {
                        DateTime date = (DateTime)value.Value;
                        NSDateComponents components = new NSDateComponents();
                        components.Year = date.Year;
                        components.Month = date.Month;
                        components.Day = date.Day;
                        components.Hour = date.Hour;
                        components.Minute = date.Minute;
                        components.Second = date.Second;
                        int millesecond = date.Millisecond;

                        NSCalendar calendar = new NSCalendar(NSLocale.NSGregorianCalendar);
                        anObject = new NSDate((double)millesecond / 1000.0, calendar.DateFromComponents(components));
                        anObject.Autorelease();
                        components.Release();
                        calendar.Release();
                        }
                        break;
                    case VistaDBType.NVarChar:
                        // NVarChar becomes an NSString, Int an NSNumber and Image an NSData over
                        // the bytes; any other type gives null.
                        anObject = (NSString)(String)value.Value;
                        break;
                    case VistaDBType.Int:
                        anObject = NSNumber.NumberWithInt((int)value.Value);
                        break;
				    case VistaDBType.Image:
                        Byte[] byteData = (Byte[])value.Value;
                        // Autoreleased, so the caller does not own it, the same as the dates
                        // above.
                        NSData dataValue = new NSData(byteData, (uint)byteData.Length);
                        dataValue.Autorelease();
                        anObject = dataValue;
                        break;
			        default:
				        break;
                }
            }

		    return anObject;
        }

        /// <summary>
        /// Splits an NSDate into Gregorian fields from year to second and adds the milliseconds
        /// separately, because the components carry whole seconds only.
        /// </summary>
        static DateTime DateTimeFromNSDate(NSDate sourceDate) {
            // The reference date is 2001-01-01. Only the fractional part of the interval is used,
            // to recover milliseconds.
            double secondsSinceReferenceDate = sourceDate.TimeIntervalSinceReferenceDate;
            NSCalendar calendar = new NSCalendar(NSLocale.NSGregorianCalendar);
            NSDateComponents components =
                calendar.ComponentsFromDate((uint)(NSCalendarUnit.NSDayCalendarUnit | NSCalendarUnit.NSMonthCalendarUnit |
                NSCalendarUnit.NSYearCalendarUnit | NSCalendarUnit.NSHourCalendarUnit |
                NSCalendarUnit.NSMinuteCalendarUnit | NSCalendarUnit.NSSecondCalendarUnit), sourceDate);
            // The fractional part of the interval gives the milliseconds: 100.25 seconds yields
            // 250. Floor keeps the fraction non-negative for negative intervals too, so -0.25
            // leaves 0.75 and yields 750; the cast truncates.
            int millesecond = (int)Math.Abs((secondsSinceReferenceDate - Math.Floor(secondsSinceReferenceDate)) * 1000.0);
        
            DateTime sourceDateTime = new DateTime((int)components.Year, (int)components.Month, (int)components.Day,
                (int)components.Hour, (int)components.Minute, (int)components.Second , millesecond);

            // Only the calendar is released. The components come from ComponentsFromDate and are
            // not owned here.
            calendar.Release();
            return sourceDateTime;
        }

        [ObjectiveCMessage("encodeDateToIntegerValue:")]
        public static int IntegerFromNSDate(NSDate sourceDate) {
            // A null date encodes as 0, the same value that DateFromIntegerValue turns back into
            // null.
            if (sourceDate == null)
                return 0;

            DateTime sourceDateTime = DateTimeFromNSDate(sourceDate);
            // The whole days since start come from the tick difference; the time of day is taken
            // separately below.
            TimeSpan sourceSpan = new TimeSpan(sourceDateTime.Ticks - start.Ticks);

            int days = sourceSpan.Days;
            // Only hour and minute are kept, and seconds and milliseconds are dropped: 10:30:45
            // gives 630.
            int minutes = sourceDateTime.Hour * 60 + sourceDateTime.Minute;
            // Days go above bit 12 and minutes below it: 2000-01-02 10:30 gives (1 << 12) + 630 =
            // 4726.
            return (days << 12) + minutes;
        }
	}
}
