#!/usr/bin/env python3
# Stand-in for the online user service that AzureUserApi calls (sign-in, accounts, rights, subscriptions,
# versions, feedback). It runs on this machine and keeps everything it is told in one JSON state file, which
# it reads again on every call, so a test may write that file to set a subscription's NumberOfShops or to
# offer a newer version. Files under <state folder>/files/ are served at /files/<name> (update downloads).
import datetime, hashlib, json, os, re, secrets, sys, tempfile, threading, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

PORT = int(os.environ.get('USERSERVICE_PORT', '7071'))
STATE = os.environ.get('USERSERVICE_STATE') or os.path.join(tempfile.gettempdir(), 'userservice', 'state.json')
FILES = os.path.join(os.path.dirname(STATE), 'files')
RIGHTS = ['WAREHOUSE_NORM_CHANGE', 'USER_MANAGEMENT', 'SETTINGS', 'SEND_ORDER_TO_KAMSOFT']
SEPARATOR = '<SEPARATOR/>'
lock = threading.Lock()


def own_versions():
    # The program's own AssemblyVersion and FileVersion, so that by default no update is offered.
    project = open(os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..', 'OrdersManager.csproj')).read()
    return [re.search('<%s>(.*?)</' % tag, project).group(1) for tag in ('AssemblyVersion', 'FileVersion')]


def load():
    state = json.load(open(STATE)) if os.path.exists(STATE) else {}
    for key in ('users', 'subscriptions', 'feedback'):
        state.setdefault(key, [])
    if 'versions' not in state:
        assembly, file = own_versions()
        url = 'http://localhost:%d/files/Update.exe' % PORT
        state['versions'] = {'assemblyVersion': assembly, 'fileVersion': file, 'updaterUrl': url, 'otherUrl': url}
    return state


def save(state):
    os.makedirs(os.path.dirname(STATE), exist_ok=True)
    with open(STATE + '.tmp', 'w') as f:
        json.dump(state, f, indent=1)
    os.replace(STATE + '.tmp', STATE)


def fields(body):
    # The client builds its bodies by joining text, so values are taken as they stand (no JSON unescaping).
    return dict(re.findall(r'"(\w+)":"?(.*?)"?(?=,"\w+":|}$)', body.strip(), re.S))


def now():
    return datetime.datetime.now().strftime('%Y-%m-%d %H:%M:%S')


def find(items, **match):
    return next((i for i in items if all(i[k] == v for k, v in match.items())), None)


def next_id(items, key='id'):
    return max([i[key] for i in items] + [0]) + 1


def sign_in(state, q, body):
    f = fields(body)
    user = find(state['users'], login=f.get('login'))
    if not user or hashlib.sha256((f.get('password', '') + user['salt']).encode()).hexdigest() != user['hash']:
        return 401, '"Wrong login or password"'
    user['lastLogin'] = now()
    values = [user['id'], user['email'], user['created'], user['lastLogin'], user['regulationsAccept'],
              user['newsletterAccept'], user['isMainAccount'], user['hash'], user['guid']]
    return 200, '"%s"' % ','.join(str(v) for v in values)


def create_user(state, q, body):
    f = fields(body)
    if not f.get('login') or not f.get('hash') or not f.get('salt'):
        return 400, '"Login, hash and salt are required"'
    if find(state['users'], login=f['login']):
        return 200, '"Login already exists"'
    subscription_id, company_id = int(f['subscriptionId']), int(f['companyId'])
    main = subscription_id == -1
    if main:
        # A new account's own subscription pays for no shop until it is changed in the state file.
        subscription_id, company_id = next_id(state['subscriptions']), next_id(state['subscriptions'], 'companyId')
        valid_to = (datetime.date.today() + datetime.timedelta(days=365)).isoformat()
        state['subscriptions'].append({'id': subscription_id, 'companyId': company_id, 'numberOfShops': 0,
                                       'validTo': valid_to, 'apiKey': secrets.token_hex(16), 'shopIds': []})
    elif not find(state['subscriptions'], id=subscription_id):
        return 400, '"Unknown subscription"'
    state['users'].append({'id': next_id(state['users']), 'guid': str(uuid.uuid4()), 'login': f['login'],
                           'email': f.get('email', ''), 'hash': f['hash'], 'salt': f['salt'],
                           'regulationsAccept': f.get('regulationsAccept') == 'True',
                           'newsletterAccept': f.get('newsletterAccept') == 'True', 'pcHash': f.get('pcHash', ''),
                           'sellerName': f.get('sellerName', ''), 'subscriptionId': subscription_id,
                           'companyId': company_id, 'isMainAccount': main, 'rights': RIGHTS[:] if main else [],
                           'created': now(), 'lastLogin': now()})
    return 200, '"User created"'


def change_password(state, q, body):
    f = fields(body)
    user = find(state['users'], login=f.get('login'))
    if not user or not f.get('hash') or not f.get('salt'):
        return 404, '"Unknown login"'
    user['hash'], user['salt'] = f['hash'], f['salt']
    return 200, '"Password changed"'


def latest_versions(state, q, body):
    v = state['versions']
    return 200, '"<>%s<>"' % '<>'.join([v['assemblyVersion'], v['fileVersion'], v['updaterUrl'], v['otherUrl']])


def user_rights(state, q, body):
    user = find(state['users'], id=int(fields(body).get('userId', 0)))
    if not user:
        return 404, ''
    return 200, ('"%s"' % ','.join(user['rights']) if user['rights'] else '')


def subscription(state, q, body):
    user = find(state['users'], guid=fields(body).get('userId'))
    if not user:
        return 404, ''
    s = find(state['subscriptions'], id=user['subscriptionId'])
    values = [s['id'], s['companyId'], s['numberOfShops'], s['validTo'], s['apiKey'], ';'.join(map(str, s['shopIds']))]
    return 200, '"%s"' % '|'.join(str(v) for v in values)


def update_rights(state, q, body):
    for change in filter(None, body.split(SEPARATOR)):
        user_id, right, granted = change.split(';')
        user = find(state['users'], id=int(user_id))
        if not user or right not in RIGHTS:
            return 400, '"Unknown user or right"'
        if granted == '1' and right not in user['rights']:
            user['rights'].append(right)
        if granted == '0' and right in user['rights']:
            user['rights'].remove(right)
    return 200, '"Rights updated"'


def subscription_users(state, q, body):
    s = find(state['subscriptions'], apiKey=q.get('apiKey', [''])[0])
    if not s:
        return 404, '"Unknown api key"'
    return 200, json.dumps([{'Id': u['id'], 'Login': u['login'], 'Email': u['email'], 'IsMainAccount': u['isMainAccount'],
                             'UserRightsList': u['rights']} for u in state['users'] if u['subscriptionId'] == s['id']])


def remove_user(state, q, body):
    arg = lambda name: q.get(name, [''])[0]
    s = find(state['subscriptions'], apiKey=arg('apiKey'))
    caller = find(state['users'], id=int(arg('currentUserId') or 0), hash=arg('passwordHash'))
    user = find(state['users'], id=int(arg('id') or 0))
    if not s or not caller or not user or caller['subscriptionId'] != s['id'] or user['subscriptionId'] != s['id']:
        return 403, '"Not allowed"'
    state['users'].remove(user)
    return 200, '"User removed"'


def feedback(state, q, body):
    f = fields(body)
    if not f.get('message', '').strip():
        return 400, '"Empty message"'
    state['feedback'].append({'message': f['message'], 'email': f.get('email', ''), 'topic': f.get('topic', ''),
                              'date': now()})
    return 200, '"Feedback received"'


def add_shops(state, q, body):
    f = fields(body)
    s = find(state['subscriptions'], id=int(f.get('subscriptionId', 0)))
    if not s:
        return 404, '"Unknown subscription"'
    s['shopIds'] += [int(i) for i in f.get('shopIds', '').split(SEPARATOR) if i and int(i) not in s['shopIds']]
    return 200, '"Shops added"'


ROUTES = {
    ('GET', 'Ping'): lambda state, q, body: (200, '"Pong"'),
    ('POST', 'GetUser'): sign_in,
    ('POST', 'CreateUser'): create_user,
    ('POST', 'ChangePassword'): change_password,
    ('GET', 'GetLatestVersions'): latest_versions,
    ('POST', 'GetUserRights'): user_rights,
    ('POST', 'GetUserSubscription'): subscription,
    ('POST', 'UpdateUserRights'): update_rights,
    ('GET', 'GetSubscriptionUsers'): subscription_users,
    ('DELETE', 'RemoveUser'): remove_user,
    ('POST', 'SendFeedback'): feedback,
    ('POST', 'AddShopsToSubscription'): add_shops,
}


class Handler(BaseHTTPRequestHandler):
    def handle_call(self):
        url = urlsplit(self.path)
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0)).decode('utf-8')
        if url.path.startswith('/files/'):
            return self.serve_file(os.path.join(FILES, os.path.basename(unquote(url.path))))
        route = ROUTES.get((self.command, url.path.rsplit('/', 1)[-1]))
        if not url.path.startswith('/api/') or not route:
            return self.answer(404, '"Not found"')
        with lock:
            state = load()
            status, text = route(state, parse_qs(url.query), body)
            save(state)
        self.answer(status, text)

    def answer(self, status, text, data=None, content_type='application/json; charset=utf-8'):
        data = text.encode('utf-8') if data is None else data
        self.send_response(status)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def serve_file(self, path):
        if not os.path.isfile(path):
            return self.answer(404, '"Not found"')
        self.answer(200, None, open(path, 'rb').read(), 'application/octet-stream')

    do_GET = do_POST = do_DELETE = handle_call


if __name__ == '__main__':
    with lock:
        save(load())
    ThreadingHTTPServer(('127.0.0.1', PORT), Handler).serve_forever()
