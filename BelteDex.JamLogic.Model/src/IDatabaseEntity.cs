/*
 * Entity contract with a settable integer Id and two methods that take a new value and return
 * key/value lists of one-relations and many-relations.
 */
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model;
public interface IDatabaseEntity
{
	int Id { get; set; }

	List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal);

	List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal);
}
