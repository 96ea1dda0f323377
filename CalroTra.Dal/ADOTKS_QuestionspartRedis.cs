/*
 * Caches question and courseware-type objects in two Redis hashes, one named after each model type
 * and keyed by the object's own id. Each getter checks Exist before calling Get and falls back to
 * a new empty object when the entry is absent.
 */
using RM.Common.DotNetRedis;
using CalroTra.Models;
namespace CalroTra.Dal
{
    public class ADOTKS_QuestionspartRedis
    {
        HashOperator adoredis = new HashOperator();
        public void SetQuest(PRINOVIO_QuestionspartRedis que)
        {
            adoredis.Set<PRINOVIO_QuestionspartRedis>("PRINOVIO_QuestionspartRedis", que.Questions_Id, que, 0);
        }
        public PRINOVIO_QuestionspartRedis GetQues(string key)
        {
            if (adoredis.Exist<PRINOVIO_QuestionspartRedis>("PRINOVIO_QuestionspartRedis", key))
            {
                return adoredis.Get<PRINOVIO_QuestionspartRedis>("PRINOVIO_QuestionspartRedis", key);
            }
            else
            {
                return new PRINOVIO_QuestionspartRedis();
            }
        }

        public void SetType(PRINOVIO_CoursewareTypepartRedis type)
        {
            adoredis.Set<PRINOVIO_CoursewareTypepartRedis>("PRINOVIO_CoursewareTypepartRedis", type.CoursewareType_CtId, type, 0);
        }
        /// <summary>
        /// Unlike GetQues, a null or empty key is caught before Redis is queried and also yields a
        /// new empty object; taking a string argument, this overload leaves object.GetType()
        /// untouched.
        /// </summary>
        public PRINOVIO_CoursewareTypepartRedis GetType(string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                if (adoredis.Exist<PRINOVIO_CoursewareTypepartRedis>("PRINOVIO_CoursewareTypepartRedis", key))
                {
                    return adoredis.Get<PRINOVIO_CoursewareTypepartRedis>("PRINOVIO_CoursewareTypepartRedis", key);
                }
                else
                {
                    return new PRINOVIO_CoursewareTypepartRedis();
                }
            }
            else 
            {
                return new PRINOVIO_CoursewareTypepartRedis();
            }
        }

    }
}
