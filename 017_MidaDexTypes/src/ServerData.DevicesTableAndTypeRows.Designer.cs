using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MidaDex.Types {
    public partial class ServerData : DataSet {
        public partial class DevicesDataTable : DataTable, System.Collections.IEnumerable {

            [DebuggerNonUserCode()]
            private void InitClass() {
                this.columnDeviceID = new DataColumn("DeviceID", typeof(long), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceID);
                this.columnServerID = new DataColumn("ServerID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnServerID);
                this.columnDeviceTypeID = new DataColumn("DeviceTypeID", typeof(byte), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceTypeID);
                this.columnInput1 = new DataColumn("Input1", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnInput1);
                this.columnInput2 = new DataColumn("Input2", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnInput2);
                this.columnTitle = new DataColumn("Title", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnGroupID = new DataColumn("GroupID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnSettingsMeta = new DataColumn("SettingsMeta", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnSettingsMeta);
                this.columnComment = new DataColumn("Comment", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnAnalyticsTypeID = new DataColumn("AnalyticsTypeID", typeof(byte), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAnalyticsTypeID);
                this.columnWebStartedAt = new DataColumn("WebStartedAt", typeof(System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnWebStartedAt);
                this.columnWebRefreshedAt = new DataColumn("WebRefreshedAt", typeof(System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnWebRefreshedAt);
                this.columnWebRecording = new DataColumn("WebRecording", typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnWebRecording);
                this.columnWebHidden = new DataColumn("WebHidden", typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnWebHidden);
                this.columnOrderNum = new DataColumn("OrderNum", typeof(short), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrderNum);
                this.columnConnectedDeviceID = new DataColumn("ConnectedDeviceID", typeof(long), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnConnectedDeviceID);
                this.columnWorkstationHidden = new DataColumn("WorkstationHidden", typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnWorkstationHidden);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnDeviceID}, true));
                this.columnDeviceID.AutoIncrement = true;
                this.columnDeviceID.AutoIncrementSeed = 1;
                this.columnDeviceID.AllowDBNull = false;
                this.columnDeviceID.ReadOnly = true;
                this.columnDeviceID.Unique = true;
                this.columnServerID.AllowDBNull = false;
                this.columnDeviceTypeID.AllowDBNull = false;
                this.columnInput1.AllowDBNull = false;
                this.columnInput2.AllowDBNull = false;
                this.columnInput2.DefaultValue = -1;
                this.columnTitle.AllowDBNull = false;
                this.columnTitle.MaxLength = 50;
                this.columnSettingsMeta.AllowDBNull = false;
                this.columnSettingsMeta.DefaultValue = "";
                this.columnSettingsMeta.MaxLength = 400;
                this.columnComment.AllowDBNull = false;
                this.columnComment.DefaultValue = "";
                this.columnComment.MaxLength = 200;
                this.columnWebRecording.AllowDBNull = false;
                this.columnWebRecording.DefaultValue = false;
                this.columnWebHidden.AllowDBNull = false;
                this.columnWebHidden.DefaultValue = false;
                this.columnWorkstationHidden.AllowDBNull = false;
                this.columnWorkstationHidden.DefaultValue = false;
            }
            
            [DebuggerNonUserCode()]
            public DevicesRow NewDevicesRow() {
                return ((DevicesRow)(this.NewRow()));
            }
            
            [DebuggerNonUserCode()]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new DevicesRow(builder);
            }
            
            [DebuggerNonUserCode()]
            protected override Type GetRowType() {
                return typeof(DevicesRow);
            }
            
            [DebuggerNonUserCode()]
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.devicesRowChanged != null)) {
                    this.devicesRowChanged(this, new DevicesRowChangeEvent(((DevicesRow)(e.Row)), e.Action));
                }
            }
            
            [DebuggerNonUserCode()]
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.devicesRowChanging != null)) {
                    this.devicesRowChanging(this, new DevicesRowChangeEvent(((DevicesRow)(e.Row)), e.Action));
                }
            }
            
            [DebuggerNonUserCode()]
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.devicesRowDeleted != null)) {
                    this.devicesRowDeleted(this, new DevicesRowChangeEvent(((DevicesRow)(e.Row)), e.Action));
                }
            }
            
            [DebuggerNonUserCode()]
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.devicesRowDeleting != null)) {
                    this.devicesRowDeleting(this, new DevicesRowChangeEvent(((DevicesRow)(e.Row)), e.Action));
                }
            }
            
            [DebuggerNonUserCode()]
            public void RemoveDevicesRow(DevicesRow row) {
                this.Rows.Remove(row);
            }
            
            [DebuggerNonUserCode()]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs) {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                ServerData ds = new ServerData();
                XmlSchemaAny any1 = new XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "DevicesDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    System.IO.MemoryStream s1 = new System.IO.MemoryStream();
                    System.IO.MemoryStream s2 = new System.IO.MemoryStream();
                    try {
                        XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [DebuggerStepThrough()]
        public class ServerTypeRow : DataRow {
            
            private ServerTypeDataTable tableServerType;

            [DebuggerStepThrough()]
            public override string ToString() {
                return "{ID=" + this.ServerTypeID + ", Title=" + this.Title + ", DLL=" + this.DLL + "}";
            }

            [DebuggerNonUserCode()]
            internal ServerTypeRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableServerType = ((ServerTypeDataTable)(this.Table));
            }
            
            [DebuggerNonUserCode()]
            public int ServerTypeID {
                get {
                    return ((int)(this[this.tableServerType.ServerTypeIDColumn]));
                }
                set {
                    this[this.tableServerType.ServerTypeIDColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public string Title {
                get {
                    return ((string)(this[this.tableServerType.TitleColumn]));
                }
                set {
                    this[this.tableServerType.TitleColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public string DLL {
                get {
                    return ((string)(this[this.tableServerType.DLLColumn]));
                }
                set {
                    this[this.tableServerType.DLLColumn] = value;
                }
            }

            [DebuggerNonUserCode()]
            public string DLLDeviceType {
                get {
                    try {
                        return ((string)(this[this.tableServerType.DLLDeviceTypeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'DLLDeviceType\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.DLLDeviceTypeColumn] = value;
                }
            }

            [DebuggerNonUserCode()]
            public string DLLEventType {
                get {
                    try {
                        return ((string)(this[this.tableServerType.DLLEventTypeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'DLLEventType\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.DLLEventTypeColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public string DLLRecorderType {
                get {
                    return ((string)(this[this.tableServerType.DLLRecorderTypeColumn]));
                }
                set {
                    this[this.tableServerType.DLLRecorderTypeColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public int NumCameras {
                get {
                    return ((int)(this[this.tableServerType.NumCamerasColumn]));
                }
                set {
                    this[this.tableServerType.NumCamerasColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public int NumRelays {
                get {
                    return ((int)(this[this.tableServerType.NumRelaysColumn]));
                }
                set {
                    this[this.tableServerType.NumRelaysColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public int NumAudioInputs {
                get {
                    return ((int)(this[this.tableServerType.NumAudioInputsColumn]));
                }
                set {
                    this[this.tableServerType.NumAudioInputsColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public int NumAudioOutputs {
                get {
                    return ((int)(this[this.tableServerType.NumAudioOutputsColumn]));
                }
                set {
                    this[this.tableServerType.NumAudioOutputsColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public int NumAlarmInputs {
                get {
                    return ((int)(this[this.tableServerType.NumAlarmInputsColumn]));
                }
                set {
                    this[this.tableServerType.NumAlarmInputsColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool HasMatrixBuiltIn {
                get {
                    return ((bool)(this[this.tableServerType.HasMatrixBuiltInColumn]));
                }
                set {
                    this[this.tableServerType.HasMatrixBuiltInColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool HasSerialPort {
                get {
                    return ((bool)(this[this.tableServerType.HasSerialPortColumn]));
                }
                set {
                    this[this.tableServerType.HasSerialPortColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool IsSerialPTZ {
                get {
                    return ((bool)(this[this.tableServerType.IsSerialPTZColumn]));
                }
                set {
                    this[this.tableServerType.IsSerialPTZColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool IsDVR {
                get {
                    return ((bool)(this[this.tableServerType.IsDVRColumn]));
                }
                set {
                    this[this.tableServerType.IsDVRColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool IsAlarmPanel {
                get {
                    return ((bool)(this[this.tableServerType.IsAlarmPanelColumn]));
                }
                set {
                    this[this.tableServerType.IsAlarmPanelColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool IsAccessControl {
                get {
                    return ((bool)(this[this.tableServerType.IsAccessControlColumn]));
                }
                set {
                    this[this.tableServerType.IsAccessControlColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool UsesExtraCameraIDs {
                get {
                    return ((bool)(this[this.tableServerType.UsesExtraCameraIDsColumn]));
                }
                set {
                    this[this.tableServerType.UsesExtraCameraIDsColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool UsesExtraRelayIDs {
                get {
                    return ((bool)(this[this.tableServerType.UsesExtraRelayIDsColumn]));
                }
                set {
                    this[this.tableServerType.UsesExtraRelayIDsColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool UsesExtraAudioIDs {
                get {
                    return ((bool)(this[this.tableServerType.UsesExtraAudioIDsColumn]));
                }
                set {
                    this[this.tableServerType.UsesExtraAudioIDsColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool UsesExtraAlarmIDs {
                get {
                    return ((bool)(this[this.tableServerType.UsesExtraAlarmIDsColumn]));
                }
                set {
                    this[this.tableServerType.UsesExtraAlarmIDsColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool SupportsAnalytics {
                get {
                    return ((bool)(this[this.tableServerType.SupportsAnalyticsColumn]));
                }
                set {
                    this[this.tableServerType.SupportsAnalyticsColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool CannotRunAsSystem {
                get {
                    return ((bool)(this[this.tableServerType.CannotRunAsSystemColumn]));
                }
                set {
                    this[this.tableServerType.CannotRunAsSystemColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public string Ports {
                get {
                    return ((string)(this[this.tableServerType.PortsColumn]));
                }
                set {
                    this[this.tableServerType.PortsColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public string ExtraValueName {
                get {
                    return ((string)(this[this.tableServerType.ExtraValueNameColumn]));
                }
                set {
                    this[this.tableServerType.ExtraValueNameColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool Hidden {
                get {
                    return ((bool)(this[this.tableServerType.HiddenColumn]));
                }
                set {
                    this[this.tableServerType.HiddenColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public string EdgePath {
                get {
                    return ((string)(this[this.tableServerType.EdgePathColumn]));
                }
                set {
                    this[this.tableServerType.EdgePathColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public string Comment {
                get {
                    return ((string)(this[this.tableServerType.CommentColumn]));
                }
                set {
                    this[this.tableServerType.CommentColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool AlarmsCanBeSMTP {
                get {
                    return ((bool)(this[this.tableServerType.AlarmsCanBeSMTPColumn]));
                }
                set {
                    this[this.tableServerType.AlarmsCanBeSMTPColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public int AlarmPort {
                get {
                    try {
                        return ((int)(this[this.tableServerType.AlarmPortColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AlarmPort\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.AlarmPortColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public string AlarmAddress {
                get {
                    return ((string)(this[this.tableServerType.AlarmAddressColumn]));
                }
                set {
                    this[this.tableServerType.AlarmAddressColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool SupportsSplitCamera {
                get {
                    try {
                        return ((bool)(this[this.tableServerType.SupportsSplitCameraColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'SupportsSplitCamera\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.SupportsSplitCameraColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool CanMultiview {
                get {
                    try {
                        return ((bool)(this[this.tableServerType.CanMultiviewColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'CanMultiview\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.CanMultiviewColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool IsParentable {
                get {
                    try {
                        return ((bool)(this[this.tableServerType.IsParentableColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'IsParentable\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.IsParentableColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool WebNonFunctional {
                get {
                    return ((bool)(this[this.tableServerType.WebNonFunctionalColumn]));
                }
                set {
                    this[this.tableServerType.WebNonFunctionalColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool AllowsMultipleAddresses {
                get {
                    return ((bool)(this[this.tableServerType.AllowsMultipleAddressesColumn]));
                }
                set {
                    this[this.tableServerType.AllowsMultipleAddressesColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public string ExtraValueRegex {
                get {
                    try {
                        return ((string)(this[this.tableServerType.ExtraValueRegexColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'ExtraValueRegex\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.ExtraValueRegexColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool RelaysShowState {
                get {
                    try {
                        return ((bool)(this[this.tableServerType.RelaysShowStateColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'RelaysShowState\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.RelaysShowStateColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool CanTimeTravel {
                get {
                    try {
                        return ((bool)(this[this.tableServerType.CanTimeTravelColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'CanTimeTravel\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.CanTimeTravelColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public byte OutofProcessMode {
                get {
                    try {
                        return ((byte)(this[this.tableServerType.OutofProcessModeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'OutofProcessMode\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.OutofProcessModeColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public string ControlType {
                get {
                    try {
                        return ((string)(this[this.tableServerType.ControlTypeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'ControlType\' in table \'ServerType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableServerType.ControlTypeColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            public bool IsDLLDeviceTypeNull() {
                return this.IsNull(this.tableServerType.DLLDeviceTypeColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetDLLDeviceTypeNull() {
                this[this.tableServerType.DLLDeviceTypeColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public bool IsDLLEventTypeNull() {
                return this.IsNull(this.tableServerType.DLLEventTypeColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetDLLEventTypeNull() {
                this[this.tableServerType.DLLEventTypeColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public bool IsAlarmPortNull() {
                return this.IsNull(this.tableServerType.AlarmPortColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetAlarmPortNull() {
                this[this.tableServerType.AlarmPortColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public bool IsSupportsSplitCameraNull() {
                return this.IsNull(this.tableServerType.SupportsSplitCameraColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetSupportsSplitCameraNull() {
                this[this.tableServerType.SupportsSplitCameraColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public bool IsCanMultiviewNull() {
                return this.IsNull(this.tableServerType.CanMultiviewColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetCanMultiviewNull() {
                this[this.tableServerType.CanMultiviewColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public bool IsIsParentableNull() {
                return this.IsNull(this.tableServerType.IsParentableColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetIsParentableNull() {
                this[this.tableServerType.IsParentableColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public bool IsExtraValueRegexNull() {
                return this.IsNull(this.tableServerType.ExtraValueRegexColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetExtraValueRegexNull() {
                this[this.tableServerType.ExtraValueRegexColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public bool IsRelaysShowStateNull() {
                return this.IsNull(this.tableServerType.RelaysShowStateColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetRelaysShowStateNull() {
                this[this.tableServerType.RelaysShowStateColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public bool IsCanTimeTravelNull() {
                return this.IsNull(this.tableServerType.CanTimeTravelColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetCanTimeTravelNull() {
                this[this.tableServerType.CanTimeTravelColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public bool IsOutofProcessModeNull() {
                return this.IsNull(this.tableServerType.OutofProcessModeColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetOutofProcessModeNull() {
                this[this.tableServerType.OutofProcessModeColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public bool IsControlTypeNull() {
                return this.IsNull(this.tableServerType.ControlTypeColumn);
            }
            
            [DebuggerNonUserCode()]
            public void SetControlTypeNull() {
                this[this.tableServerType.ControlTypeColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            public ServerTypeEventsRow[] GetServerTypeEventsRows() {
                if ((this.Table.ChildRelations["FK_ServerTypeEvents_ServerType"] == null)) {
                    return new ServerTypeEventsRow[0];
                }
                else {
                    return ((ServerTypeEventsRow[])(this.GetChildRows(this.Table.ChildRelations["FK_ServerTypeEvents_ServerType"])));
                }
            }
            
            [DebuggerNonUserCode()]
            public ServersRow[] GetServersRows() {
                if ((this.Table.ChildRelations["FK_Servers_ServerType"] == null)) {
                    return new ServersRow[0];
                }
                else {
                    return ((ServersRow[])(this.GetChildRows(this.Table.ChildRelations["FK_Servers_ServerType"])));
                }
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [DebuggerStepThrough()]
        public class DeviceTypeRow : DataRow {
            
            private DeviceTypeDataTable tableDeviceType;

            [DebuggerStepThrough()]
            public override string ToString() {
                return "{ID=" + this.DeviceTypeID + ", Title=" + this.Title + "}";
            }

            [DebuggerNonUserCode()]
            internal DeviceTypeRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableDeviceType = ((DeviceTypeDataTable)(this.Table));
            }

            [DebuggerNonUserCode()]
            public byte DeviceTypeID {
                get {
                    return ((byte)(this[this.tableDeviceType.DeviceTypeIDColumn]));
                }
                set {
                    this[this.tableDeviceType.DeviceTypeIDColumn] = value;
                }
            }

            [DebuggerNonUserCode()]
            public string Title {
                get {
                    return ((string)(this[this.tableDeviceType.TitleColumn]));
                }
                set {
                    this[this.tableDeviceType.TitleColumn] = value;
                }
            }

            [DebuggerNonUserCode()]
            public DevicesRow[] GetDevicesRows() {
                if ((this.Table.ChildRelations["DeviceType_Devices"] == null)) {
                    return new DevicesRow[0];
                }
                else {
                    return ((DevicesRow[])(this.GetChildRows(this.Table.ChildRelations["DeviceType_Devices"])));
                }
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [DebuggerStepThrough()]
        public partial class ServersRow : DataRow {
            
            private ServersDataTable tableServers;
        }
    }
}
