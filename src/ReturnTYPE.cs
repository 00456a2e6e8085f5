/*
 * Declares a fixed set of names for result kinds, from assertion to rightfeature.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace cn5apinet
{
    public enum ReturnTYPE
    {
        assertion,
        concept,
        frame,
        frequency,
        raw_assertion,
        surface,
        leftfeature,
        rightfeature
    }
} // namespace cn5apinet
