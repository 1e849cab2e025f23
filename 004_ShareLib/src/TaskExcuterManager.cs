using System.Collections.Generic;

namespace ShareLib
{
    /// <summary>
    /// Tick Task Excute만 담당
    /// </summary>
    public sealed class TaskExcuterManager
    {
        List<ITaskExcuter> taskList;

        public TaskExcuterManager(int defaultCapacty = 0)
        {
            if (0 < defaultCapacty)
            {
                taskList = new List<ITaskExcuter>(defaultCapacty);
            }
            else
            {
                taskList = new List<ITaskExcuter>();
            }
        }

        /// <summary>
        /// 업데이트 : 종료처리 Task는 리스트에서 삭제
        /// </summary>
        public void Update(double deltaTime)
        {
            // 시간이 되면 Task 실행
            // 종료 Task 리스트에서 삭제
            taskList.RemoveAll((task) => { return task.Update(deltaTime); });
        }

        /// <summary>
        /// 리스트에 Task 추가
        /// </summary>
        public void Add(ITaskExcuter task)
        {
            taskList.Add(task);
        }

        /// <summary>
        /// 키 오브젝트가 같은 것이 리스트에 있는지
        /// </summary>
        public bool IsExistTask(long key)
        {
            int index = taskList.FindIndex((ITaskExcuter excuter) => { return excuter.IsEqualKey(key); });
            if (0 > index) return false;
            else return true;
        }

        /// <summary>
        /// 키 오브젝트가 같은 것이 있다면 리스트에서 삭제 후, Task 추가
        /// </summary>
        public void AddWithIgnoreDuplicate(ITaskExcuter task)
        {
            // Key Object가 같은 것이 있으면 리스트에서 이전 task를 삭제 하고 새로운 task를 리스트에 추가
            RemoveAtKeyObject(task.Key);
            Add(task);
        }

        /// <summary>
        /// 키 오브젝트가 같은 Task가 리스트에 존재하면 삭제
        /// </summary>
        public bool RemoveAtKeyObject(long key)
        {
            int index = taskList.FindIndex((ITaskExcuter excuter) => { return excuter.IsEqualKey(key); });

            if (0 > index) return false;
            else
            {
                taskList.RemoveAt(index);
                return true;
            }
        }

        /// <summary>
        /// 리스트에 Task가 존재하는지 
        /// </summary>
        public bool IsExist(long key)
        {
            return taskList.Exists((ITaskExcuter excuter) => { return excuter.IsEqualKey(key); });
        }

        public void Clear()
        {
            this.taskList.Clear();
        }
    }
}
