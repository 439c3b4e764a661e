/*
 * Exception whose German message embeds the entity type name and the id looked up.
 */
using System;

namespace VALRELIO.Persistence
{
    public class EntityNotFoundException : Exception
    {
        public EntityNotFoundException(string entityType, int id) : base(string.Format("Entität von Typ {0} mit der Id {1} konnte nicht gefunden werden", entityType, id)) { }
    }
}
