/*
 * Start instantiates _botPrefab at each spawn point, initializes the bot and reports the count to
 * GameManager, so GameManager.Instance must already exist. Each EnemyHasDied call lowers the count
 * and passes the new value on. OnEnd stops the chase for bots that still exist and are alive.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts one bot at each spawn point when the round loads and counts them down as they die.
/// </summary>
public class Spawner : MonoBehaviour
{
    public static Spawner Instance;

    [SerializeField] private GameObject _botPrefab;
    [SerializeField] private Transform[] _spawnPoints;

    private readonly List<BotController> _bots = new List<BotController>();
    private int _enemiesRemain;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (var point in _spawnPoints)
        {
            var bot = Instantiate(_botPrefab, point.position, point.rotation).GetComponent<BotController>();
            bot.Init();
            _bots.Add(bot);
        }
        _enemiesRemain = _bots.Count;
        GameManager.Instance.SetEnemyCountUi(_enemiesRemain);
    }

    public void EnemyHasDied()
    {
        _enemiesRemain--;
        GameManager.Instance.OnEnemyDied(_enemiesRemain);
    }

    public void OnEnd()
    {
        foreach (var bot in _bots)
            if (bot && !bot.GetComponent<DamagableBehaviour>().Dead)
                bot.StopChasing();
    }
}
