namespace QuateRex.MireVan {
    using System;
    
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MireVan.IHBSAPI", CallbackContract=typeof(IHBSAPICallback))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface IHBSAPI {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHBSAPI/Subscribe", ReplyAction="http://tempuri.org/IHBSAPI/SubscribeResponse")]
        bool Subscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHBSAPI/Unsubscribe", ReplyAction="http://tempuri.org/IHBSAPI/UnsubscribeResponse")]
        bool Unsubscribe();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IHBSAPI/CreateDRAVATROConstructionFromBoundary")]
        void CreateDRAVATROConstructionFromBoundary(string revitElementId, RennoTix.DRAVATROProject projectWithBoundaryConstruction);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHBSAPI/GetDRAVATROConstruction", ReplyAction="http://tempuri.org/IHBSAPI/GetDRAVATROConstructionResponse")]
        RennoTix.DRAVATROProject GetDRAVATROConstruction(string constructionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHBSAPI/InitiateUpdateConstruction", ReplyAction="http://tempuri.org/IHBSAPI/InitiateUpdateConstructionResponse")]
        void InitiateUpdateConstruction(string revitElementId, string constructionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHBSAPI/GetDRAVATROProfileType", ReplyAction="http://tempuri.org/IHBSAPI/GetDRAVATROProfileTypeResponse")]
        RennoTix.DRAVATROProfileType GetDRAVATROProfileType(string itemNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHBSAPI/GetDRAVATROTestProject", ReplyAction="http://tempuri.org/IHBSAPI/GetDRAVATROTestProjectResponse")]
        RennoTix.DRAVATROProject GetDRAVATROTestProject();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHBSAPI/GetDRAVATROTestProfileType", ReplyAction="http://tempuri.org/IHBSAPI/GetDRAVATROTestProfileTypeResponse")]
        RennoTix.DRAVATROProfileType GetDRAVATROTestProfileType(string itemNumber);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface IHBSAPICallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IHBSAPI/UpdateConstruction")]
        void UpdateConstruction(string revitElementId, string constructionId);
    }
}
