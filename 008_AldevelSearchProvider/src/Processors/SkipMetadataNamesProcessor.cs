/*
 * Marks field-converter args invalid when the field name is a metadata name or a Sitecore special
 * field.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;

namespace Aldevel.SearchProvider.Processors {
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Test framework compatibility")]
    public class SkipMetadataNamesProcessor : IProcessor<AldevelFieldConverterPipelineArgs> {
        public void Process(AldevelFieldConverterPipelineArgs p_Args) {
            // Assigns IsValid both ways, so an otherwise valid name re-enables args that an
            // earlier step had invalidated.
            p_Args.IsValid = !(MetadataNames.Contains(p_Args.FieldName) || 
                SitecoreSpecialFields.Contains(p_Args.FieldName));
        }
    }
}
