// Part of the plain stand-in for the JamLogic server (see Program.cs): the alarm settings of the
// organizations and the mailing lists, which the client's automation manager and mailing lists
// editor read and save.
using ProtoBuf.Grpc;
using BelteDex.JamLogic.Service.gRPCJamLogicServiceContract;

namespace JamLogicServer
{
    public partial class JamLogicStandInService
    {
        /// <summary>
        /// The alarm settings of the caller's selected organization.
        /// </summary>
        public Task<GetOrganizationAlarmsResult> GetOrganizationAlarms(CallContext context)
        {
            var user = Authenticate(context);
            lock (_state.Sync)
                return Task.FromResult(new GetOrganizationAlarmsResult
                {
                    Result = _state.OrganizationAlarms.GetValueOrDefault(user.DefaultFkEnterprise)?.ToList() ?? new()
                });
        }

        /// <summary>
        /// The settings given become those of the caller's selected organization; a setting without
        /// an id gets a new one.
        /// </summary>
        public Task SaveOrganizationAlarms(SaveOrganizationAlarmsRequest request, CallContext context)
        {
            var user = Authenticate(context);
            foreach (var alarm in request.Alarms.Where(t => t.Id == 0))
                alarm.Id = _state.NextId();
            lock (_state.Sync)
                _state.OrganizationAlarms[user.DefaultFkEnterprise] = request.Alarms;
            return Task.CompletedTask;
        }

        /// <summary>
        /// The lists given become the mailing lists; a list without an id gets a new one.
        /// </summary>
        public Task SaveMailingLists(SaveMailingListsRequest request, CallContext context)
        {
            Authenticate(context);
            foreach (var list in request.MailingList.Where(t => t.Id == 0))
                list.Id = _state.NextId();
            lock (_state.Sync)
            {
                _state.MailingLists.Clear();
                _state.MailingLists.AddRange(request.MailingList);
            }
            return Task.CompletedTask;
        }
    }
}
