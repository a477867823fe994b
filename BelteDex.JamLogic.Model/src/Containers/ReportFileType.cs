/*
 * Report file types. Member names are lowercase, so ToString gives, for example, pdf.
 */
namespace BelteDex.JamLogic.Model.Containers;

public enum ReportFileType
{
	xml = 0,
	csv = 1,
	xlsx = 2,
	pdf = 3,
	xps = 4,
	bin = 5,
	jpg = 6,
	json = 7,
	html = 8
}
