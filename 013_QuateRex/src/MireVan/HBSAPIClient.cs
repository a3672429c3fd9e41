namespace QuateRex.MireVan {


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class HBSAPIClient : System.ServiceModel.DuplexClientBase<IHBSAPI>, IHBSAPI {
        
        public HBSAPIClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public HBSAPIClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public HBSAPIClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public HBSAPIClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public HBSAPIClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public bool Subscribe() {
            return base.Channel.Subscribe();
        }
        
        public bool Unsubscribe() {
            return base.Channel.Unsubscribe();
        }
        
        public void CreateDRAVATROConstructionFromBoundary(string revitElementId, RennoTix.DRAVATROProject projectWithBoundaryConstruction) {
            base.Channel.CreateDRAVATROConstructionFromBoundary(revitElementId, projectWithBoundaryConstruction);
        }
        
        public RennoTix.DRAVATROProject GetDRAVATROConstruction(string constructionId) {
            return base.Channel.GetDRAVATROConstruction(constructionId);
        }
        
        public void InitiateUpdateConstruction(string revitElementId, string constructionId) {
            base.Channel.InitiateUpdateConstruction(revitElementId, constructionId);
        }
        
        public RennoTix.DRAVATROProfileType GetDRAVATROProfileType(string itemNumber) {
            return base.Channel.GetDRAVATROProfileType(itemNumber);
        }
        
        public RennoTix.DRAVATROProject GetDRAVATROTestProject() {
            return base.Channel.GetDRAVATROTestProject();
        }

        public RennoTix.DRAVATROProfileType GetDRAVATROTestProfileType(string itemNumber)
        {
            return base.Channel.GetDRAVATROTestProfileType(itemNumber);
        }
    }
}
