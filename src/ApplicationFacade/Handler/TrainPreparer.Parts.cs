using STSP.Database;

namespace STSP.ApplicationFacade.Handler
{
    partial class TrainPreparer : FacadeClient
    {
        public DatabaseAccess DatabaseAccess => this.Facade.DatabaseAcess;
        public bool DoesXRModule3Exist { get; set; }
    }
}
