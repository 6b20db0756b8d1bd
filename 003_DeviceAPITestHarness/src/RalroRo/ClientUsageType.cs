namespace DeviceAPITestHarness.RalroRo {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientUsageType", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Proxy.RalroRoCommander")]
    public enum ClientUsageType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlarmProcessing = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EndUser = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VideoWall = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectionTestResult", Namespace="http://schemas.datacontract.org/2004/07/MidaDex.Proxy.RalroRoCommander")]
    public enum ConnectionTestResult : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FullConnection = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PingTestOnly = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoConnection = 2,
    }
}
