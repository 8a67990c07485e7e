// Stand-in for Swashbuckle's Swashbuckle.Swagger.ISchemaFilter: changes the schema built for one model type.
using System;

namespace Swashbuckle.Swagger
{
    public interface ISchemaFilter
    {
        void Apply(Schema schema, SchemaRegistry schemaRegistry, Type type);
    }
}
