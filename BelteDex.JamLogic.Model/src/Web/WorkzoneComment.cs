/*
 * Plain data holder for a comment on a workzone: sender name, time, subject, text, phone, e-mail,
 * and whether contact was requested.
 */
using System;

namespace BelteDex.JamLogic.Model.Web
{
    public class WorkzoneComment
    {
        public int Id { get; set; }
        public int Workzone_FK { get; set; }
        public DateTime DateTime { get; set; }
        public string Comment { get; set; }
        public string Name { get; set; }
        public string Subject { get; set; }
        public bool ContactMe { get; set; }
        public string Phone { get; set; }
        public string EMail { get; set; }
    }
}
