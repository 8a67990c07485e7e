/*
 * Translates the args' InputName into Aldevel format using a new translator built from the args'
 * index names builder and field map, and stores the result in OutputName. When IsValid is false
 * the args are left unchanged.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Processor;

namespace Aldevel.AbstractLayer.Pipeline
{
	public class AldevelFieldNameTranslatorProcessor : IProcessor<AldevelFieldNameTranslatorPipelineArgs>
	{
        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_Arguments"/> is null</exception>
	    public void Process(AldevelFieldNameTranslatorPipelineArgs p_Arguments)
	    {
            Precondition.NotNull(p_Arguments, () => p_Arguments);
			if (p_Arguments.IsValid)
			{
			    var translator = new AldevelFieldNameTranslator(p_Arguments.IndexNamesBuilder);
			    translator.FieldMap = p_Arguments.FieldMap;
			    p_Arguments.OutputName = translator.TranslateToAldevelFormat(p_Arguments.InputName);
			}
		}
	}
}
