/*
 * Collects static FPM2 helpers: nine obsolete wrappers that forward to instance methods of
 * CFviFPM2Feature and CFviFPM2Template, and six unsafe calls into Native for compressed edges,
 * edgeless masks and matching recalculation. Each unsafe helper rejects a null object argument
 * with E_InvalidParam, casts each object's Body to its native pointer type and passes those
 * pointers to a single Native function. Any nonzero native status becomes a CFviException carrying
 * that status. The unsafe helpers return void, so their results can come back only through the
 * objects passed in.
 */
using System;
using FVIL.Data;
using FVIL.Edge;


namespace FVIL.FPM2
{
    public abstract class Function
    {

        [Obsolete("Please use CFviFPM2Feature.Create or Constructor")]
        public static CFviFPM2Feature CreateFeature(CFviEdgeResultD64 edges, MatchMode match_mode, int width, int height)
        {
            // Builds a fresh feature and calls Create on it. If Create throws, the new object is
            // never returned.
            CFviFPM2Feature ret = new CFviFPM2Feature();
            ret.Create(edges, match_mode, width, height);
            return ret;
        }


        [Obsolete("Please use CFviFPM2Template.Create or Constructor")]
        public static CFviFPM2Template CreateTemplate(CFviEdgeResultD64 edges, MatchMode match_mode, CFviPoint offset, CFviImage src)
        {
            // Same pattern as CreateFeature, with offset and src forwarded unchanged to
            // CFviFPM2Template.Create.
            CFviFPM2Template ret = new CFviFPM2Template();
            ret.Create(edges, match_mode, offset, src);
            return ret;
        }


        /// <summary>
        /// These obsolete getters do no null check of their own. A null src throws
        /// NullReferenceException from the forwarded call rather than a CFviException.
        /// </summary>
        [Obsolete("Please use CFviFPM2Feature.GetFeatureEdgesD64")]
        public static CFviEdgeResultD64 GetFeatureEdges(CFviFPM2Feature src)
        {
            return src.GetFeatureEdgesD64();
        }


        [Obsolete("Please use CFviFPM2Feature.GetFeatureEdgesCount")]
        public static int GetFeatureEdgesCount(CFviFPM2Feature src)
        {
            return src.GetFeatureEdgesCount();
        }


        [Obsolete("Please use CFviFPM2Template.GetFeatureEdgesD64")]
        public static CFviEdgeResultD64 GetTemplateEdges(CFviFPM2Template src)
        {
            return src.GetFeatureEdgesD64();
        }


        [Obsolete("Please use CFviFPM2Template.GetFeatureEdgesCount")]
        public static int GetTemplateEdgesCount(CFviFPM2Template src)
        {
            return src.GetFeatureEdgesCount();
        }


        [Obsolete("Please use CFviFPM2Template.GetMatchingEdgesD64")]
        public static CFviEdgeResultD64 GetMatchingEdges(CFviFPM2Template src)
        {
            return src.GetMatchingEdgesD64();
        }


        [Obsolete("Please use CFviFPM2Template.GetMatchingEdgesCount")]
        public static int GetMatchingEdgesCount(CFviFPM2Template src)
        {
            return src.GetMatchingEdgesCount();
        }


        /// <summary>
        /// no and err_wide are forwarded unchanged, and this wrapper checks the range of neither.
        /// </summary>
        [Obsolete("Please use CFviFPM2Template.GetRelativeEdgesD64")]
        public static CFviEdgeResultD64 GetRelativeEdges(CFviFPM2Template src, int no, int err_wide)
        {
            return src.GetRelativeEdgesD64(no, err_wide);
        }


        public unsafe static void GetCompressedTemplateEdges(CFviFPM2Template templ, CFviEdgeResultD64 edges)
        {
            // Both arguments are checked before any Body is read, so a null fails with
            // E_InvalidParam instead of a null dereference.
            if (templ == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::GetCompressedTemplateEdges");
            if (edges == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::GetCompressedTemplateEdges");

            int res;
            var templ_body = templ.Body;
            var templ_ptr = (FVCL.FPM2.CFvFPM2Template*)(templ_body.ToPointer());
            var edges_body = edges.Body;
            var edges_ptr = (FVCL.Edge.CFvEdgeResultD64*)(edges_body.ToPointer());
            // Native status 0 means success. Any other value becomes the exception's code, so
            // callers see the native status rather than E_InvalidParam.
            res = FVIL.FPM2.Native.GetCompressedTemplateEdges(templ_ptr, edges_ptr);
            if (res != 0) throw new CFviException(res, "FVIL::FPM2::Function::GetCompressedTemplateEdges");
        }


        public unsafe static void GetCompressedMatchingEdges(CFviFPM2Template templ, CFviEdgeResultD64 edges)
        {
            if (templ == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::GetCompressedMatchingEdges");
            if (edges == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::GetCompressedMatchingEdges");

            int res;
            var templ_body = templ.Body;
            var templ_ptr = (FVCL.FPM2.CFvFPM2Template*)(templ_body.ToPointer());
            var edges_body = edges.Body;
            var edges_ptr = (FVCL.Edge.CFvEdgeResultD64*)(edges_body.ToPointer());
            // Same sequence as GetCompressedTemplateEdges, calling a different native entry point
            // with the same two pointers.
            res = FVIL.FPM2.Native.GetCompressedMatchingEdges(templ_ptr, edges_ptr);
            if (res != 0) throw new CFviException(res, "FVIL::FPM2::Function::GetCompressedMatchingEdges");
        }


        /// <summary>
        /// Needs both the template and the target feature, and all three references are
        /// null-checked before any pointer is taken.
        /// </summary>
        public unsafe static void GetCompressedFeatureEdges(CFviFPM2Template templ, CFviFPM2Feature target, CFviEdgeResultD64 edges)
        {
            if (templ == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::GetCompressedFeatureEdges");
            if (target == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::GetCompressedFeatureEdges");
            if (edges == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::GetCompressedFeatureEdges");

            int res;
            var templ_body = templ.Body;
            var templ_ptr = (FVCL.FPM2.CFvFPM2Template*)(templ_body.ToPointer());
            var target_body = target.Body;
            var target_ptr = (FVCL.FPM2.CFvFPM2Feature*)(target_body.ToPointer());
            var edges_body = edges.Body;
            var edges_ptr = (FVCL.Edge.CFvEdgeResultD64*)(edges_body.ToPointer());
            res = FVIL.FPM2.Native.GetCompressedFeatureEdges(templ_ptr, target_ptr, edges_ptr);
            if (res != 0) throw new CFviException(res, "FVIL::FPM2::Function::GetCompressedFeatureEdges");
        }


        public unsafe static void SetTemplateEdgelessMask(CFviFPM2Template templ, CFviImage mask)
        {
            if (templ == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::SetTemplateEdgelessMask");
            if (mask == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::SetTemplateEdgelessMask");

            int res;
            var templ_body = templ.Body;
            var templ_ptr = (FVCL.FPM2.CFvFPM2Template*)(templ_body.ToPointer());
            var mask_body = mask.Body;
            var mask_ptr = (FVCL.Data.CFvImage*)(mask_body.ToPointer());
            // mask crosses as a CFvImage pointer, and this helper checks neither its size nor its
            // format against the template.
            res = FVIL.FPM2.Native.SetTemplateEdgelessMask(templ_ptr, mask_ptr);
            if (res != 0) throw new CFviException(res, "FVIL::FPM2::Function::SetTemplateEdgelessMask");
        }


        /// <summary>
        /// Takes the same argument order as SetTemplateEdgelessMask, with mask again the object
        /// handed to the native call alongside the template.
        /// </summary>
        public unsafe static void GetTemplateEdgelessMask(CFviFPM2Template templ, CFviImage mask)
        {
            if (templ == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::GetTemplateEdgelessMask");
            if (mask == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::GetTemplateEdgelessMask");

            int res;
            var templ_body = templ.Body;
            var templ_ptr = (FVCL.FPM2.CFvFPM2Template*)(templ_body.ToPointer());
            var mask_body = mask.Body;
            var mask_ptr = (FVCL.Data.CFvImage*)(mask_body.ToPointer());
            res = FVIL.FPM2.Native.GetTemplateEdgelessMask(templ_ptr, mask_ptr);
            if (res != 0) throw new CFviException(res, "FVIL::FPM2::Function::GetTemplateEdgelessMask");
        }


        public unsafe static void MatchingRecalcWithEdgelessMask(CFviFPM2Template templ, CFviFPM2Feature target, int err_wide, double noise_weight, int threshold, int required_num, CFviFPM2Result result)
        {
            // Only the three object arguments are null-checked. err_wide, noise_weight, threshold
            // and required_num reach native code without any validation by this method.
            if (templ == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::MatchingRecalcWithEdgelessMask");
            if (target == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::MatchingRecalcWithEdgelessMask");
            if (result == null)
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::Function::MatchingRecalcWithEdgelessMask");

            int res;
            var templ_body = templ.Body;
            var templ_ptr = (FVCL.FPM2.CFvFPM2Template*)(templ_body.ToPointer());
            var target_body = target.Body;
            var target_ptr = (FVCL.FPM2.CFvFPM2Feature*)(target_body.ToPointer());
            var result_body = result.Body;
            var result_ptr = (FVCL.FPM2.CFvFPM2Result*)(result_body.ToPointer());
            // result is the only output object passed. A nonzero status is turned into an
            // exception only after the native call has returned.
            res = FVIL.FPM2.Native.MatchingRecalcWithEdgelessMask(templ_ptr, target_ptr, err_wide, noise_weight, threshold, required_num, result_ptr);
            if (res != 0) throw new CFviException(res, "FVIL::FPM2::Function::MatchingRecalcWithEdgelessMask");
        }


    }
}
